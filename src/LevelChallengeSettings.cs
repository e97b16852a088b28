/// <summary>
/// The rules of the challenge about to be played: PanelChallenge writes them from the challenge's
/// settings when it opens, and the level applies them.
/// </summary>
public class LevelChallengeSettings
{
	public static int towerPoints;
	public static int charges1;
	public static int charges2;
	public static int charges3;
	public static string eye;
	public static int towerLevel;
	public static int towerHealth;
	public static int globalUpgrades;
	public static int maxCannons;
	
	// Which turret types may be built.
	public static bool machinegun;
	public static bool heavygun;
	public static bool lightning;
	public static bool saws;
}
