/// <summary>
/// The heavy cannon's shell: hits its enemy with the full damage (and may set it on fire) and every
/// other living enemy within radius of the hit point with splashDamage.
/// </summary>
public class BulletHeavyGun : Bullet {

	public float radius;
	public int splashDamage;
	
	protected override void hit() {
		if (enemy.alive)
			enemy.hit(damage, cannon);
		setFire();
		foreach (Enemy e in level.enemies) {
			if (e.alive && e != enemy && distance(e.target.position, pos) <= radius)
				e.hit(splashDamage, cannon);
		}
	}
}
