/*
 * Defines the electric cannon: its build price, six upgrade rows with shock and chain modifiers,
 * and its firing. initialize sets the type and offsets, runs the base setup, then stores the price
 * in totalMoney. A shot is made only while there is a target; it creates a bullet whose chain
 * counter comes from the current chain modifier plus the upgrade bonus.
 */
using UnityEngine;
using System.Collections;

public class CannonElectroGun : Cannon {

	private static int _price = 8000;
	public static int price {
		get {
            // The result is the base 8000 plus the value Upgrades holds for "EG 1" "price",
            // truncated to int.
            return _price + (int)Upgrades.getUpgr("EG 1", "price");
		}
	}

    public override void initializeData() {
        // 1
        upgr1 = new ArrayList() { 100, 8000, "7-12", 1600, 30, 10000, 230, 110 };
        // 2
        upgr2 = new ArrayList() { 100, 13000, "10-20", 1600, 35, 10000, 230, 400 };
        // 3
        upgr3_1 = new ArrayList() { 100, 21000, "25-35", 1500, 45, 10000, 230, 1800 };
        // 4
        upgr4_1 = new ArrayList() { 100, 31000, "40-55", 1400, 50, 10000, 230, 4000 };
        //
        upgr3_2 = new ArrayList() { 100, 22000, "25-30", 1600, 40, 10000, 230, 1800 };
        upgr4_2 = new ArrayList() { 100, 32000, "35-45", 1400, 45, 10000, 230, 4000 };

        // Upgrades
        // 1
        modifers1 = new Hashtable() {{ "shock", 0.07f }, { "chain", 2.0f }};
        modifers2 = new Hashtable() {{ "shock", 0.09f }, { "chain", 2.0f }};

        //tier-2
        modifers3_1 = new Hashtable() {{ "shock", 0.12f }, { "chain", 3.0f }};
        modifers4_1 = new Hashtable() {{ "shock", 0.15f }, { "chain", 4.0f }};
        modifers3_2 = new Hashtable() {{ "shock", 0.25f }, { "chain", 3.0f }};
        modifers4_2 = new Hashtable() {{ "shock", 0.35f }, { "chain", 3.0f }};
    }
	
	public override void initialize(Level level) {
		type = 4;
		xOffsets = new System.Collections.Generic.List<int>() { 22, 22, 22, 22, 15, 1 };
		base.initialize(level);
		totalMoney = price;
	}
	
	protected override void shoot() {
		if (curEnemy) {
			// Indexes 3 and 5 are the rows CannonInfo lists as 3-2 and 4-2, and they fire the
			// second bullet kind. Every other index uses the first kind, which also needs its
			// targets set up.
			if (upgradeInd == 3 || upgradeInd == 5) {
				BulletElectroGun2 bullet = new BulletElectroGun2();
				bullet.initialize(level, curEnemy, this, getBulletPos(), this.getDamage(), isCrit);
                // The sum is cast to int, so fractions drop: a modifier of 2.0 plus a bonus of 0.5
                // gives 2.5, stored as 2.
                bullet.counter = (int)((float)modifers["chain"] + this.getUpgrParam("chain"));
			} else {
				BulletElectroGun1 bullet = new BulletElectroGun1();
				bullet.initialize(level, curEnemy, this, getBulletPos(), this.getDamage(), isCrit);
			    bullet.initializeTargets(transform, Vector3.zero);
                bullet.counter = (int)((float)modifers["chain"] + this.getUpgrParam("chain"));
			}
			playShootSound();
		}
	}
	
	private void playShootSound() {
        SoundManager.playElectrogun(upgradeInd);
    }
	
	public override void Update () {
		base.Update();
	}
}
