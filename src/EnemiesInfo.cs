/*
 * A fixed table of enemy stats and display colours, one entry for each of the six EnemyType
 * values, with two lookups that scan it in order and return the first match. Enemy.initialize
 * reads its stats through getEnemyInfoByType, and the name lookup serves keys built from
 * lower-cased type names.
 */
using UnityEngine;

/// <summary>
/// One EnemyInfo per EnemyType. Health is in the scale of the turrets' damage per shot.
/// </summary>
public class EnemiesInfo
{
	/// <summary>
	/// The same green-to-red scale as CannonInfo, green for the weakest value.
	/// </summary>
	static private Color color1 = new Color(66f/255f, 153f/255f, 0f);
	static private Color color2 = new Color(1f, 1f, 66f/255f);
	static private Color color3 = new Color(1f, 153f/255f, 0f);
	static private Color color4 = new Color(1f, 66f/255f, 0f);
	static private Color color5 = new Color(1f, 0f, 0f);
	
	/// <summary>
	/// Each of the six EnemyType values appears exactly once, so neither lookup depends on this
	/// order. Adding a type means adding its entry here.
	/// </summary>
	private static EnemyInfo[] enemies = new EnemyInfo[] {
		new EnemyInfo { type = EnemyType.UNIT, name = "Infantry", descrition = "Foot soldier of the enemy army. Weak, but many.",
			health = 30, minDamage = 1, maxDamage = 2, speedStr = "Average", armorStr = "None",
			colorHealth = color1, colorDamage = color1, colorSpeed = color3, colorArmor = color1,
			defenseFrom = string.Empty, weaknessFrom = "machinegun" },
		new EnemyInfo { type = EnemyType.UNIT2, name = "Heavy Infantry", descrition = "Soldier in a steel suit. Slow and tough.",
			health = 30, minDamage = 1, maxDamage = 3, speedStr = "Slow", armorStr = "Light",
			colorHealth = color2, colorDamage = color2, colorSpeed = color1, colorArmor = color3,
			defenseFrom = "machinegun", weaknessFrom = "heavygun" },
		new EnemyInfo { type = EnemyType.PARASHUT, name = "Paratrooper", descrition = "Drops from the sky right next to the tower.",
			health = 20, minDamage = 1, maxDamage = 2, speedStr = "Fast", armorStr = "None",
			colorHealth = color1, colorDamage = color1, colorSpeed = color5, colorArmor = color1,
			defenseFrom = "heavygun", weaknessFrom = "machinegun" },
		new EnemyInfo { type = EnemyType.ARMORED_BUG, name = "Armored Bug", descrition = "Mechanical beetle. Its shell stops bullets.",
			health = 50, minDamage = 2, maxDamage = 4, speedStr = "Average", armorStr = "Heavy",
			colorHealth = color3, colorDamage = color3, colorSpeed = color3, colorArmor = color5,
			defenseFrom = "machinegun", weaknessFrom = "saw" },
		new EnemyInfo { type = EnemyType.WALKER1, name = "Walker", descrition = "A slow war machine on two steel legs.",
			health = 50, minDamage = 3, maxDamage = 5, speedStr = "Slow", armorStr = "Light",
			colorHealth = color4, colorDamage = color4, colorSpeed = color1, colorArmor = color3,
			defenseFrom = "saw", weaknessFrom = "lightning" },
		new EnemyInfo { type = EnemyType.WALKER2, name = "Heavy Walker", descrition = "A huge armored walker. Hits the tower hard.",
			health = 100, minDamage = 4, maxDamage = 6, speedStr = "Slow", armorStr = "Heavy",
			colorHealth = color5, colorDamage = color5, colorSpeed = color1, colorArmor = color5,
			defenseFrom = "machinegun", weaknessFrom = "heavygun" }
	};
	
	/// <summary>
	/// key is the lower-case type name, e.g. "walker2"; null when no type has it.
	/// </summary>
	public static EnemyInfo getEnemyInfoByName (string key)
	{
		// The comparison is exact and case-sensitive against the lower-cased enum name. For
		// example, "armored_bug" finds ARMORED_BUG, while "Armored_Bug" or "armoredbug" returns
		// null.
		for (int i = 0; i < enemies.Length; i++)
			if (enemies[i].type.ToString().ToLower() == key)
				return enemies[i];
		// Reached only when no type's key equals the string, so a caller must handle null.
		return null;
	}
	
	public static EnemyInfo getEnemyInfoByType (EnemyType type)
	{
		// Every EnemyType has an entry, so a spawned enemy always finds one here. Enemy.initialize
		// reads info.health straight from the result, so a type without an entry would fail at
		// that point.
		for (int i = 0; i < enemies.Length; i++)
			if (enemies[i].type == type)
				return enemies[i];
		return null;
	}
}
