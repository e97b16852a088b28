using UnityEngine;

/// <summary>
/// Base of the five bullets. A bullet is a plain object: the level keeps it in its bullets list
/// and calls fly every frame until it returns true. The default bullet flies from pos toward its
/// enemy's target point and hits the enemy there.
/// </summary>
public class Bullet {

	public Level level;
	public Enemy enemy;
	public Cannon cannon;
	public Vector3 pos;
	public int damage;
	public bool isCrit;
	
	// units per second
	protected float speed = 600;
	// where the bullet flies: the enemy's target, or the last place it was seen when the enemy died
	protected Vector3 targetPos;
	
	public void initialize(Level level, Enemy enemy, Cannon cannon, Vector3 pos, int damage, bool isCrit) {
		this.level = level;
		this.enemy = enemy;
		this.cannon = cannon;
		this.pos = pos;
		this.damage = damage;
		this.isCrit = isCrit;
		targetPos = enemy.target.position;
		level.bullets.Add(this);
	}
	
	/// <summary>
	/// One frame of flight. Returns true when the bullet is done and the level drops it.
	/// </summary>
	public virtual bool fly(float dt) {
		if (!moveToTarget(dt))
			return false;
		hit();
		return true;
	}
	
	/// <summary>
	/// Moves pos toward the target by speed × dt; true on arrival.
	/// </summary>
	protected bool moveToTarget(float dt) {
		if (enemy.alive)
			targetPos = enemy.target.position;
		float d = distance(pos, targetPos);
		float step = speed * dt;
		if (d <= step) {
			pos = targetPos;
			return true;
		}
		pos = pos + (targetPos - pos) * (step / d);
		return false;
	}
	
	protected virtual void hit() {
		if (enemy.alive)
			enemy.hit(damage, cannon);
		setFire();
	}
	
	/// <summary>
	/// A living enemy hit straight catches fire with the turret's chance: its level's "fireUp" (when
	/// its table has one) and the bought "fireUp" bonus.
	/// </summary>
	protected void setFire() {
		float chance = (cannon.modifers["fireUp"] is float ? (float)cannon.modifers["fireUp"] : 0) + cannon.getUpgrParam("fireUp");
		if (enemy.alive && Random.Range(0f, 1f) < chance)
			enemy.burnTime = 3;
	}
	
	protected float distance(Vector3 a, Vector3 b) {
		return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}
}
