using UnityEngine;

/// <summary>
/// What the encyclopedia and the new-enemy card show about one enemy type. defenseFrom and
/// weaknessFrom name a turret ("machinegun", "heavygun", "saw", "lightning") or are empty.
/// </summary>
public class EnemyInfo
{
	public string name;
	public string descrition;
	public EnemyType type;
	public int health;
	// Damage of one strike against the tower (100 health).
	public int minDamage;
	public int maxDamage;
	public string speedStr;
	public string armorStr;
	public Color colorHealth;
	public Color colorDamage;
	public Color colorSpeed;
	public Color colorArmor;
	public string defenseFrom;
	public string weaknessFrom;
}
