/// <summary>
/// The WALKER1 enemy; turrets tell it apart by its class (the heavy cannon aims lower at walkers).
/// </summary>
public class Walker1 : Enemy {
}
