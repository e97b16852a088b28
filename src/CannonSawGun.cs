using UnityEngine;
using System.Collections;

public class CannonSawGun : Cannon {

	private static int _price = 9000;
	public static int price {
		get {
			return _price + (int)Upgrades.getUpgr("SG 1", "price");
		}
	}
	
	/// <summary>
	/// Same row layout as the other turrets. Branch _1 fires faster, branch _2 hits harder.
	/// "cut" is how many enemies one saw cuts through; it is read as a float like the other
	/// turrets' tables.
	/// </summary>
	public override void initializeData() {
		// 1
		upgr1 = new ArrayList() { 100, 9000, "12-20", 2000, 20, 12000, 250, 110 };
		// 2
		upgr2 = new ArrayList() { 100, 13500, "18-30", 2000, 25, 12000, 270, 400 };
		// 3
		upgr3_1 = new ArrayList() { 100, 22000, "25-40", 1500, 30, 12000, 280, 1800 };
		// 4
		upgr4_1 = new ArrayList() { 100, 32000, "35-50", 1200, 35, 12000, 290, 4000 };
		//
		upgr3_2 = new ArrayList() { 100, 23000, "40-60", 2000, 30, 12000, 280, 1800 };
		upgr4_2 = new ArrayList() { 100, 34000, "55-80", 2000, 35, 12000, 290, 4000 };
		
		// Upgrades
		// 1
		modifers1 = new Hashtable() {{ "cut", 2.0f }};
		modifers2 = new Hashtable() {{ "cut", 2.0f }};
		
		//tier-2
		modifers3_1 = new Hashtable() {{ "cut", 3.0f }};
		modifers4_1 = new Hashtable() {{ "cut", 3.0f }};
		modifers3_2 = new Hashtable() {{ "cut", 3.0f }};
		modifers4_2 = new Hashtable() {{ "cut", 4.0f }};
	}
	
	/// <summary>
	/// Type 3 is the key that CannonInfo.writeCannonInfo uses for the saw launcher.
	/// </summary>
	public override void initialize(Level level) {
		type = 3;
		xOffsets = new System.Collections.Generic.List<int>() { 18, 18, 20, 20, 22, 22 };
		base.initialize(level);
		totalMoney = price;
	}
	
	protected override void shoot() {
		if (curEnemy) {
			BulletSawGun bullet = new BulletSawGun();
			bullet.initialize(level, curEnemy, this, getBulletPos(), this.getDamage(), isCrit);
			bullet.cut = (int)(float)modifers["cut"];
		}
	}
}
