/// <summary>
/// The lower-case name of a type is the enemy's key: its sprite, its encyclopedia button and its
/// flag in the save.
/// </summary>
public enum EnemyType
{
	UNIT,
	UNIT2,
	PARASHUT,
	ARMORED_BUG,
	WALKER1,
	WALKER2
}
