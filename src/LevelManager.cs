using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// What a level's XML (data/levels, data/challenges) says: star thresholds, tower points, start
/// money, the waves and the turret that the level brings (newCannon, empty when none).
/// </summary>
public class LevelManager : MonoBehaviour {

	public bool isChallenge;
	public int healthStars2;
	public int healthStars3;
	public int towerPoints1;
	public int towerPoints2;
	public int towerPoints3;
	public int money;
	public List<Wave> waves = new List<Wave>();
	public string newCannon = string.Empty;
	
	/// <summary>
	/// A wave starts delay seconds after the previous wave has spawned all its enemies (the first
	/// one after the level starts); each of its entries spawns count enemies, one per interval.
	/// When it is over it pays money.
	/// </summary>
	public class Wave {
		public float delay;
		public int money;
		public List<WaveEnemy> enemies = new List<WaveEnemy>();
	}
	
	public class WaveEnemy {
		public EnemyType type;
		public int count;
		public float interval;
		// -1 left, +1 right
		public int side;
	}
	
	public void load(string xml) {
		XMLParser parser = new XMLParser();
		XMLNode levelNode = parser.Parse(xml).GetNodeList("level")[0] as XMLNode;
		
		// only a challenge has <settings>
		isChallenge = levelNode.GetNodeList("settings") != null;
		healthStars2 = int.Parse(levelNode.GetValue("@healthStars2"));
		healthStars3 = int.Parse(levelNode.GetValue("@healthStars3"));
		towerPoints1 = int.Parse(levelNode.GetValue("@towerPoints1"));
		towerPoints2 = int.Parse(levelNode.GetValue("@towerPoints2"));
		towerPoints3 = int.Parse(levelNode.GetValue("@towerPoints3"));
		money = int.Parse(levelNode.GetValue("@money"));
		newCannon = levelNode.GetValue("@newCannon") ?? string.Empty;
		
		waves.Clear();
		foreach (XMLNode waveNode in levelNode.GetNodeList("wave")) {
			Wave wave = new Wave();
			wave.delay = float.Parse(waveNode.GetValue("@delay"), CultureInfo.InvariantCulture);
			wave.money = int.Parse(waveNode.GetValue("@money"));
			foreach (XMLNode enemyNode in waveNode.GetNodeList("enemy")) {
				WaveEnemy we = new WaveEnemy();
				we.type = (EnemyType)Enum.Parse(typeof(EnemyType), enemyNode.GetValue("@type").ToUpper());
				we.count = int.Parse(enemyNode.GetValue("@count"));
				we.interval = float.Parse(enemyNode.GetValue("@interval"), CultureInfo.InvariantCulture);
				we.side = enemyNode.GetValue("@side") == "left" ? -1 : 1;
				wave.enemies.Add(we);
			}
			waves.Add(wave);
		}
	}
}
