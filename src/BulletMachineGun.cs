/// <summary>
/// The machine gun's bullet: flies to its enemy and hits it (the Bullet default).
/// </summary>
public class BulletMachineGun : Bullet {
}
