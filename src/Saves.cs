using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The player's progress, kept as XML in saves.xml under Application.persistentDataPath. Index i
/// of stars, towerPoints and the other per-level lists is level i+1.
/// </summary>
public class Saves
{
	public static Saves curSaves;
	
	// The lists are created only for a fresh save: XmlSerializer adds the stored items to a list
	// that already exists, so lists made by field initializers would get them twice.
	public List<bool> achivGetted;
	public List<int> stars;
	public List<int> starsChallenge;
	public List<int> towerPoints;
	public List<int> towerPointsChallenge;
	// The points each rank awarded; 0 while the rank is not reached.
	public List<int> towerPointsRanks;
	// The points each achievement awarded.
	public List<int> towerPointsAch;
	// Tower points bought in the shop.
	public int towerPointsAdd;
	
	// Keys of the bought upgrades of each table (Upgrades).
	public List<string> upgrTowerIndex;
	public List<string> upgrMachineGunIndex;
	public List<string> upgrHeavyGunIndex;
	public List<string> upgrSawsIndex;
	public List<string> upgrLightningIndex;
	
	public float musicVol;
	public float soundVol;
	
	// Ether charges: red (the Eye), blue (the Lightning wave), yellow (the Airstrike).
	public int rashCount1;
	public int rashCount2;
	public int rashCount3;
	public bool isEyeOpen;
	public bool isWaveOpen;
	public bool isBombOpen;
	
	public int enemiesCount;
	public int towerDamage;
	public int goldTowersCountCompaign;
	public int goldTowersCountChallenge;
	
	// The map shows the stars won in the last level once, then clears aniCompleteLevelShow.
	public bool aniCompleteLevelShow;
	public bool aniCompleteLevelIsChallenge;
	public int aniCompleteLevelIndex;
	public int aniCompleteLevelPrevStars;
	
	// Keys (lower-case EnemyType names) of the enemies whose card has been shown.
	public List<string> enemiesShown;
	
	// Set once the user has bought anything in a shop.
	public bool userPaid;
	
	static string path ()
	{
		return Path.Combine(Application.persistentDataPath, "saves.xml");
	}
	
	public static void save ()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(Saves));
		using (StreamWriter writer = new StreamWriter(path()))
		{
			serializer.Serialize(writer, curSaves);
		}
	}
	
	/// <summary>
	/// Reads the save file, or starts a fresh save when there is none.
	/// </summary>
	public static void load ()
	{
		if (File.Exists(path()))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Saves));
			using (StreamReader reader = new StreamReader(path()))
			{
				curSaves = (Saves)serializer.Deserialize(reader);
			}
		}
		else
		{
			Saves s = new Saves();
			s.achivGetted = new List<bool>(new bool[Achivements.TOTAL_ACHIEVEMENTS]);
			s.stars = new List<int>(new int[Utilites.TOTAL_LEVELS_ALL]);
			s.starsChallenge = new List<int>(new int[Utilites.TOTAL_LEVELS_CHALLENGE]);
			s.towerPoints = new List<int>(new int[Utilites.TOTAL_LEVELS_ALL]);
			s.towerPointsChallenge = new List<int>(new int[Utilites.TOTAL_LEVELS_CHALLENGE]);
			s.towerPointsRanks = new List<int>(new int[8]);
			s.towerPointsAch = new List<int>(new int[Achivements.TOTAL_ACHIEVEMENTS]);
			s.upgrTowerIndex = new List<string>();
			s.upgrMachineGunIndex = new List<string>();
			s.upgrHeavyGunIndex = new List<string>();
			s.upgrSawsIndex = new List<string>();
			s.upgrLightningIndex = new List<string>();
			s.enemiesShown = new List<string>();
			s.musicVol = 1;
			s.soundVol = 1;
			curSaves = s;
		}
	}
	
	public bool getEnemyIsShow (string key)
	{
		return enemiesShown.Contains(key);
	}
	
	public void setEnemyIsShow (string key)
	{
		if (!enemiesShown.Contains(key))
			enemiesShown.Add(key);
	}
	
	/// <summary>
	/// The highest rank reached (its award slot is set), or -1 for none.
	/// </summary>
	public int getRangIndex ()
	{
		for (int i = towerPointsRanks.Count - 1; i >= 0; i--)
			if (towerPointsRanks[i] != 0)
				return i;
		return -1;
	}
	
	/// <summary>
	/// Everything earned: levels, challenges, ranks, achievements and the bought points.
	/// </summary>
	public int totalTowerPoints ()
	{
		return sum(towerPoints) + sum(towerPointsChallenge) + sum(towerPointsRanks) + sum(towerPointsAch) + towerPointsAdd;
	}
	
	public int totalTowerPointsAch ()
	{
		return sum(towerPointsAch);
	}
	
	public int basicLevelsCompleted ()
	{
		return countStarred(stars);
	}
	
	public int challengeLevelsCompleted ()
	{
		return countStarred(starsChallenge);
	}
	
	static int sum (List<int> list)
	{
		int res = 0;
		for (int i = 0; i < list.Count; i++)
			res += list[i];
		return res;
	}
	
	static int countStarred (List<int> list)
	{
		int res = 0;
		for (int i = 0; i < list.Count; i++)
			if (list[i] > 0)
				res++;
		return res;
	}
}
