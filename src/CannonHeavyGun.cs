/*
 * Defines the heavy cannon: its price, upgrade rows, splash and fireUp modifiers, its own aiming,
 * and splash shots. updateRotation replaces the base aim so the barrel points at a spot rotated
 * around the turret from the enemy, by an angle that depends on the enemy type. shoot then gives
 * each bullet the fixed radius and the splash damage from getSplashDamage.
 */
using UnityEngine;
using System.Collections;

public class CannonHeavyGun : Cannon {

	private static int _price = 10000;
	public static int price {
		get {
            return _price + (int)Upgrades.getUpgr("HG 1", "price");
		}
	}
	
	private float dtAng = 30;
	private float radius = 50;

    public int getSplashDamage() {
        // Splash grows by a fraction of itself and is truncated: a splash of 5.0 with an upgrade
        // bonus of 0.2 gives 5 + 1 = 6.
        return (int)((float)modifers["splash"] + (float)modifers["splash"] * this.getUpgrParam("splash"));
    }

	public override void initializeData() {
		// 1
        upgr1 = new ArrayList() { 100, 10000, "8-16", 2500, 30, 12000, 235, 110 };
        // 2
        upgr2 = new ArrayList() { 100, 14000, "20-35", 2500, 35, 12000, 235, 400 };
        // 3
        upgr3_1 = new ArrayList() { 100, 23000, "45-80", 2200, 40, 12000, 250, 2000 };
        // 4
        upgr4_1 = new ArrayList() { 100, 33000, "70-100", 2000, 50, 12000, 270, 4000 };
        //
        upgr3_2 = new ArrayList() { 100, 25000, "30-55", 2200, 40, 12000, 250, 2000 };
        upgr4_2 = new ArrayList() { 100, 35000, "50-75", 2000, 50, 12000, 260, 4000 };

        // Upgrades
        // 1
        modifers1 = new Hashtable() {{ "splash", 5.0f }, { "fireUp", 0.02f }};
        modifers2 = new Hashtable() {{ "splash", 7.0f }, { "fireUp", 0.03f }};

        //tier-2
        modifers3_1 = new Hashtable() {{ "splash", 10.0f }, { "fireUp", 0.05f }};
        modifers4_1 = new Hashtable() {{ "splash", 15.0f }, { "fireUp", 0.05f }};
        modifers3_2 = new Hashtable() {{ "splash", 30.0f }, { "fireUp", 0.10f }};
        modifers4_2 = new Hashtable() {{ "splash", 35.0f }, { "fireUp", 0.20f }};
	}
	
	public override void initialize(Level level) {
		type = 2;
		xOffsets = new System.Collections.Generic.List<int>() { 22, 22, 22, 22, 15, 1 };
		base.initialize(level);
		totalMoney = price;
	}
	
	protected override void updateRotation() {
		// A cannon in column 1 never takes a target; it only turns back to its rest angle.
		if (cell.col == 1) {
			rotateToZero();
		} else {
			// A missing or destroyed enemy, or a dead one while state is not 0, is dropped and a
			// new one is searched for before aiming.
			if (!curEnemy || (!curEnemy.alive && state != 0)) {
				curEnemy = null;
				findEnemy();
			}
			if (curEnemy != null) {
				float angle = dtAng;
				
				// The offset is dtAng (30 degrees) by default, 10 for either walker, and -5 for a
				// Walker2 within 250 of levelX 0. For example, a Walker2 at levelX 100 gets -5 and
				// one at 300 gets 10.
				if (curEnemy is Walker1 || curEnemy is Walker2)
					angle = 10;
				if (curEnemy is Walker2 && Mathf.Abs(curEnemy.levelX) < 250)
					angle = -5;
				
				// Multiplying by scaleX flips the sign of the rotation for a mirrored turret.
				Vector3 newPoint = RotateAroundPoint(curEnemy.target.position, twr.transform.position, Quaternion.Euler(0, 0, angle * twr.scaleX));
				
				rotateToPoint(newPoint.x, newPoint.y, rotationSpeed);
				// When the aim angle falls outside minAng to maxAng, the target is released so
				// that the next update searches again.
				if (targetAngle < minAng || targetAngle > maxAng) {
					curEnemy = null;
				}
			} else {
				rotateToZero();
			}
		}
	}
	
	private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle) {
		 Vector3 dir = point - pivot;
		 dir = angle * dir;
		 dir += pivot;
		 return dir;
	}
	
	protected override void shoot() {
		if (curEnemy) {
			BulletHeavyGun bullet = new BulletHeavyGun();
			bullet.initialize(level, curEnemy, this, getBulletPos(), this.getDamage(), isCrit);
			bullet.radius = radius;
            bullet.splashDamage = this.getSplashDamage();
			playShootSound();
		}
	}
	
	private void playShootSound() {
        SoundManager.playHeavygun(upgradeInd);
    }
}
