using UnityEngine;

/// <summary>
/// Earns achievements and keeps the gold tower counts in the save up to date. Achievement i is
/// slot i of the save's achivGetted and towerPointsAch (button ach(i+1) in PanelAchievements).
/// </summary>
public class Achivements : MonoBehaviour
{
	public static Achivements instance;
	
	/// <summary>
	/// Set when the player reads the intelligence report on the level 7 briefing.
	/// </summary>
	public static bool readBreafing;
	
	public const int TOTAL_ACHIEVEMENTS = 24;
	
	/// <summary>
	/// Tower points each achievement awards.
	/// </summary>
	public static int[] points = new int[] {
		50, 150, 300, 500, 100, 500, 200, 500,
		100, 250, 500, 100, 300, 600, 50, 50,
		50, 150, 200, 150, 300, 200, 100, 500
	};
	
	void Start ()
	{
		instance = this;
	}
	
	/// <summary>
	/// Runs every frame and once more from PanelVictory after the stars are stored: earns each
	/// achievement whose condition holds in the save (entry i of data/achievements.xml).
	/// </summary>
	public void Update ()
	{
		if (Saves.curSaves == null)
			return;
		
		// A campaign level is a gold tower at 3 stars, a challenge as soon as it is won.
		int gold = 0;
		for (int i = 0; i < Saves.curSaves.stars.Count; i++)
			if (Saves.curSaves.stars[i] == 3)
				gold++;
		Saves.curSaves.goldTowersCountCompaign = gold;
		
		gold = 0;
		for (int i = 0; i < Saves.curSaves.starsChallenge.Count; i++)
			if (Saves.curSaves.starsChallenge[i] > 0)
				gold++;
		Saves.curSaves.goldTowersCountChallenge = gold;
		
		gold += Saves.curSaves.goldTowersCountCompaign;
		int levels = Saves.curSaves.basicLevelsCompleted();
		int challenges = Saves.curSaves.challengeLevelsCompleted();
		int rank = Saves.curSaves.getRangIndex();
		int bought = Saves.curSaves.upgrTowerIndex.Count + Saves.curSaves.upgrMachineGunIndex.Count + Saves.curSaves.upgrHeavyGunIndex.Count
			+ Saves.curSaves.upgrSawsIndex.Count + Saves.curSaves.upgrLightningIndex.Count;
		// One condition per entry of data/achievements.xml, in its order.
		bool[] earned = new bool[] {
			Saves.curSaves.stars[0] > 0, Saves.curSaves.stars[4] > 0, Saves.curSaves.stars[9] > 0, levels == Utilites.TOTAL_LEVELS_ALL,
			Saves.curSaves.goldTowersCountCompaign > 0, Saves.curSaves.goldTowersCountCompaign == Utilites.TOTAL_LEVELS_ALL, gold >= 5, gold >= 15,
			challenges > 0, challenges >= 5, challenges == Utilites.TOTAL_LEVELS_CHALLENGE,
			Saves.curSaves.enemiesCount >= 100, Saves.curSaves.enemiesCount >= 1000, Saves.curSaves.enemiesCount >= 5000,
			Saves.curSaves.isEyeOpen, Saves.curSaves.isWaveOpen, Saves.curSaves.isBombOpen,
			Saves.curSaves.upgrTowerIndex.Count > 0, Saves.curSaves.towerDamage >= 10000,
			Saves.curSaves.upgrMachineGunIndex.Count > 0 && Saves.curSaves.upgrHeavyGunIndex.Count > 0 && Saves.curSaves.upgrSawsIndex.Count > 0 && Saves.curSaves.upgrLightningIndex.Count > 0,
			bought >= 10, rank >= 3, readBreafing, rank == 7
		};
		
		bool changed = false;
		for (int i = 0; i < TOTAL_ACHIEVEMENTS; i++)
			if (earned[i] && !Saves.curSaves.achivGetted[i])
			{
				Saves.curSaves.achivGetted[i] = true;
				Saves.curSaves.towerPointsAch[i] = points[i];
				changed = true;
			}
		if (changed)
			Saves.save();
	}
	
	public static int totalOpened ()
	{
		int cnt = 0;
		for (int i = 0; i < Saves.curSaves.achivGetted.Count; i++)
			if (Saves.curSaves.achivGetted[i])
				cnt++;
		return cnt;
	}
}
