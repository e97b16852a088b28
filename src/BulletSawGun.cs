using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saw: flies toward its enemy and cuts the first enemies it passes (any living enemy within
/// 20 of it along x), at most cut of them; it is done when it has cut that many or has reached
/// its target. The enemies after the first take the damage raised by the "splash" and
/// "splashDamage" bonuses.
/// </summary>
public class BulletSawGun : Bullet {

	public int cut;
	
	private List<Enemy> cutEnemies = new List<Enemy>();
	
	public override bool fly(float dt) {
		bool isArrived = moveToTarget(dt);
		foreach (Enemy e in level.enemies) {
			if (cutEnemies.Count < cut && e.alive && !cutEnemies.Contains(e) && Mathf.Abs(e.target.position.x - pos.x) < 20) {
				e.hit(cutEnemies.Count == 0 ? damage : (int)(damage * (1 + cannon.getUpgrParam("splash") + cannon.getUpgrParam("splashDamage"))), cannon);
				cutEnemies.Add(e);
			}
		}
		return isArrived || cutEnemies.Count >= cut;
	}
}
