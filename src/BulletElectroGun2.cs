/// <summary>
/// The ball lightning of the coil's second branch: unlike the bolt it flies to its enemy, then
/// strikes and jumps like BulletElectroGun1.
/// </summary>
public class BulletElectroGun2 : BulletElectroGun1 {

	public override bool fly(float dt) {
		if (!moveToTarget(dt))
			return false;
		if (enemy.alive)
			hit();
		return true;
	}
}
