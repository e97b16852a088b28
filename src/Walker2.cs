/// <summary>
/// The WALKER2 enemy; turrets tell it apart by its class (the heavy cannon aims lower at walkers).
/// </summary>
public class Walker2 : Enemy {
}
