using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lightning coil's bolt: instant. It strikes its enemy, then jumps counter times to the
/// nearest living enemy not yet struck within 150 of the last one. Each struck enemy that lives
/// on is shocked (stands still for 1 s) with the cannon's shock chance.
/// </summary>
public class BulletElectroGun1 : Bullet {

	public int counter;
	
	private float jumpDist = 150;
	
	/// <summary>
	/// The bolt starts at from's position plus offset.
	/// </summary>
	public void initializeTargets(Transform from, Vector3 offset) {
		pos = from.position + offset;
	}
	
	public override bool fly(float dt) {
		if (enemy.alive)
			hit();
		return true;
	}
	
	protected override void hit() {
		float shockChance = (float)cannon.modifers["shock"] + cannon.getUpgrParam("shock");
		List<Enemy> struck = new List<Enemy>();
		Enemy cur = enemy;
		while (cur != null) {
			Vector3 p = cur.target.position;
			struck.Add(cur);
			cur.hit(damage, cannon);
			if (cur.alive && Random.Range(0f, 1f) < shockChance)
				cur.shockTime = 1;
			
			cur = null;
			if (struck.Count <= counter) {
				float best = jumpDist;
				foreach (Enemy e in level.enemies) {
					if (e.alive && !struck.Contains(e) && distance(e.target.position, p) <= best) {
						best = distance(e.target.position, p);
						cur = e;
					}
				}
			}
		}
	}
}
