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
	/// Runs every frame and once more from PanelVictory after the stars are stored.
	/// </summary>
	public void Update ()
	{
		if (Saves.curSaves == null)
			return;
		
		if (readBreafing && !Saves.curSaves.achivGetted[22])
		{
			Saves.curSaves.achivGetted[22] = true;
			Saves.curSaves.towerPointsAch[22] = points[22];
			Saves.save();
		}
		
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
