using UnityEngine;
using System.Collections;

public class CannonMachineGun : Cannon {

	private static int _price = 5000;
	public static int price {
		get {
			return _price + (int)Upgrades.getUpgr("MG 1", "price");
		}
	}
	
	/// <summary>
	/// Same row layout as the other turrets: cheap, fast (ms between shots) and long-ranged, with
	/// small damage. Branch _1 fires faster, branch _2 hits harder.
	/// </summary>
	public override void initializeData() {
		// 1
		upgr1 = new ArrayList() { 100, 5000, "3-6", 300, 40, 8000, 270, 110 };
		// 2
		upgr2 = new ArrayList() { 100, 8000, "5-9", 300, 50, 8000, 280, 400 };
		// 3
		upgr3_1 = new ArrayList() { 100, 13000, "7-12", 200, 70, 8000, 290, 1800 };
		// 4
		upgr4_1 = new ArrayList() { 100, 19000, "9-15", 150, 90, 7000, 300, 4000 };
		//
		upgr3_2 = new ArrayList() { 100, 14000, "10-16", 300, 60, 8000, 290, 1800 };
		upgr4_2 = new ArrayList() { 100, 20000, "14-22", 280, 70, 8000, 300, 4000 };
		
		// Upgrades
		// 1
		modifers1 = new Hashtable() {{ "fireUp", 0.0f }};
		modifers2 = new Hashtable() {{ "fireUp", 0.0f }};
		
		//tier-2
		modifers3_1 = new Hashtable() {{ "fireUp", 0.0f }};
		modifers4_1 = new Hashtable() {{ "fireUp", 0.0f }};
		modifers3_2 = new Hashtable() {{ "fireUp", 0.05f }};
		modifers4_2 = new Hashtable() {{ "fireUp", 0.10f }};
	}
	
	/// <summary>
	/// Type 1 is the key that CannonInfo.writeCannonInfo uses for the machine gun.
	/// </summary>
	public override void initialize(Level level) {
		type = 1;
		xOffsets = new System.Collections.Generic.List<int>() { 20, 20, 22, 22, 24, 24 };
		base.initialize(level);
		totalMoney = price;
	}
	
	protected override void shoot() {
		if (curEnemy) {
			BulletMachineGun bullet = new BulletMachineGun();
			bullet.initialize(level, curEnemy, this, getBulletPos(), this.getDamage(), isCrit);
		}
	}
}
