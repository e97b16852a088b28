using System;
using System.Collections.Generic;
using UnityEngine;

// The level scene ("fon1".."fon5") that the host builds. Level expects:
// - a root object "Level" at the origin carrying Level, a Camera (Level.camera) and LevelManager
//   (levelManager); enemies are created at run time as its children (named after their type key,
//   each with a child "target" 20 above it), turrets under the cells, bullets are plain objects;
// - Level's fields set: blackBg (BackBg), waveIconLeft, waveIconRight (exSprite), levelManager,
//   bottomMenu (BottomMenu: btMachineGun, btHeavyGun, btSaws, btLightning, unitInfoPanel),
//   bottomMenuUpgr (BottomMenuUpgr: btUpgrade1, btUpgrade2, unitInfoPanel), panelNewCannon,
//   panelNewEnemy, panelShopGame, panelVictory, panelInfo (its txtName shows why a build or an
//   upgrade is refused), levelsText and levelsChallengeText (15 TextAssets each:
//   data/levels/levelN.xml, data/challenges/challengeN.xml), txtMoney, txtHealth, txtRash1..3,
//   txtWave (exSpriteFont), btShop (exButton);
// - cells: the tower's places for turrets on 5 storeys, row by row, each a child of "Level" with a
//   Cell (row, col 1 or 2, side -1 left / +1 right) placed where its turret stands (left side at
//   negative x; Cell.cannon left empty). A turret shoots at enemies of its side within its range
//   (distance from the tower) whose target lies within -60..60 degrees of its horizontal; enemies
//   strike the tower from 60 away, so cells low and near the tower reach them there (e.g. x = side
//   × (10 + 15 × col), y = 25 × row);
// - a LoadingPanel (LoadingPanel.instance), an Achivements (PanelVictory calls its instance) and
//   a SoundManager in the scene.

/// <summary>
/// The level: reads its XML, applies the upgrades (or the challenge's rules), spawns the waves'
/// enemies, moves them and the bullets, and ends in victory (panelVictory) or, when the tower's
/// health is gone, in the main menu.
/// </summary>
public class Level : MonoBehaviour {

	public static bool isChallenge;
	public static int levelIndex;
	
	public GameState state;
	public BackBg blackBg;
	public exSprite waveIconLeft;
	public exSprite waveIconRight;
	// ether (super weapon charges): red, blue, yellow
	public int rashCount1;
	public int rashCount2;
	public int rashCount3;
	public int money;
	public int health;
	// the tower's storeys: cells above them are not built into
	public int storeys;
	// the save's achievement points when the level started
	public int totalAchBefore;
	
	public LevelManager levelManager;
	public BottomMenu bottomMenu;
	public BottomMenuUpgr bottomMenuUpgr;
	public PanelNewCannon panelNewCannon;
	public PanelNewEnemy panelNewEnemy;
	public PanelShopGame panelShopGame;
	public PanelVictory panelVictory;
	public PanelInfo panelInfo;
	
	public TextAsset[] levelsText;
	public TextAsset[] levelsChallengeText;
	
	public exSpriteFont txtMoney;
	public exSpriteFont txtHealth;
	public exSpriteFont txtRash1;
	public exSpriteFont txtRash2;
	public exSpriteFont txtRash3;
	public exSpriteFont txtWave;
	public exButton btShop;
	
	public List<Cell> cells = new List<Cell>();
	public List<Enemy> enemies = new List<Enemy>();
	public List<Bullet> bullets = new List<Bullet>();
	
	// the wave being spawned, the time since the previous one was out and its entries' spawn counts
	private int waveInd;
	private float waveTime;
	private int[] spawned;
	// the waves that have paid their money
	private int paidWaves;
	
	void Start () {
		if (Saves.curSaves == null)
			Saves.load();
		Upgrades.initialize();
		CannonInfo.initialize();
		levelManager.load(isChallenge ? levelsChallengeText[levelIndex].text : levelsText[levelIndex].text);
		
		money = levelManager.money + (int)Upgrades.getUpgr("TOWER", "moneyStart");
		if (isChallenge) {
			health = LevelChallengeSettings.towerHealth;
			rashCount1 = LevelChallengeSettings.charges1;
			rashCount2 = LevelChallengeSettings.charges2;
			rashCount3 = LevelChallengeSettings.charges3;
		} else {
			health = 100 + Mathf.RoundToInt(100 * Upgrades.getUpgr("TOWER", "health"));
			rashCount1 = Saves.curSaves.rashCount1;
			rashCount2 = Saves.curSaves.rashCount2;
			rashCount3 = Saves.curSaves.rashCount3;
			// the super weapons open with the levels whose victory first drops their ether
			if (levelIndex >= 2)
				Saves.curSaves.isEyeOpen = true;
			if (levelIndex >= 4)
				Saves.curSaves.isWaveOpen = true;
			if (levelIndex >= 6)
				Saves.curSaves.isBombOpen = true;
		}
		// the storeys of the rank, as PanelRanks counts them, or the challenge's
		int rank = Saves.curSaves.getRangIndex();
		storeys = isChallenge ? LevelChallengeSettings.towerLevel : (rank < 2 ? 3 : (rank < 5 ? 4 : 5));
		totalAchBefore = Saves.curSaves.totalTowerPointsAch();
		
		bottomMenu.initialize(this);
		bottomMenuUpgr.initialize(this);
		btShop.onClick += btShopClick;
		
		state = GameState.GAME;
		updateGUI();
		if (levelManager.newCannon != string.Empty)
			panelNewCannon.show(this, levelManager.newCannon);
	}
	
	void Update () {
		if (state != GameState.GAME)
			return;
		float dt = Time.deltaTime;
		
		updateWaves(dt);
		foreach (Enemy enemy in enemies)
			enemy.move(dt);
		for (int i = bullets.Count - 1; i >= 0; i--) {
			if (bullets[i].fly(dt))
				bullets.RemoveAt(i);
		}
		enemies.RemoveAll(e => !e.alive);
		// a wave is over when all its enemies are out and none of them lives: it pays its money
		while (paidWaves < waveInd && !enemies.Exists(e => e.wave == paidWaves))
			money += (int)(levelManager.waves[paidWaves++].money * (1 + Upgrades.getUpgr("TOWER", "moneyWave")));
		
		if (health <= 0) {
			health = 0;
			updateGUI();
			state = GameState.LEVEL_COMPLETE;
			Saves.save();
			LoadingPanel.instance.loadLevel("main menu");
			return;
		}
		updateGUI();
		if (waveInd >= levelManager.waves.Count && enemies.Count == 0)
			panelVictory.show(this);
	}
	
	/// <summary>
	/// Spawns the current wave's enemies on time; when all of them are out, the next wave begins.
	/// A new enemy card (which switches the state to HELP) holds the rest until the game resumes.
	/// </summary>
	void updateWaves(float dt) {
		if (waveInd >= levelManager.waves.Count)
			return;
		LevelManager.Wave wave = levelManager.waves[waveInd];
		if (spawned == null) {
			spawned = new int[wave.enemies.Count];
			txtWave.text = "Wave " + (waveInd + 1) + "/" + levelManager.waves.Count;
		}
		waveTime += dt;
		bool isOut = true;
		for (int i = 0; i < wave.enemies.Count; i++) {
			LevelManager.WaveEnemy we = wave.enemies[i];
			while (state == GameState.GAME && spawned[i] < we.count && waveTime >= wave.delay + spawned[i] * we.interval) {
				spawnEnemy(we.type, we.side);
				spawned[i]++;
			}
			if (spawned[i] < we.count)
				isOut = false;
		}
		if (isOut) {
			waveInd++;
			waveTime = 0;
			spawned = null;
		}
	}
	
	void spawnEnemy(EnemyType type, int side) {
		string key = type.ToString().ToLower();
		GameObject go = new GameObject(key);
		go.transform.parent = transform;
		Enemy enemy;
		if (type == EnemyType.WALKER1)
			enemy = go.AddComponent<Walker1>();
		else if (type == EnemyType.WALKER2)
			enemy = go.AddComponent<Walker2>();
		else
			enemy = go.AddComponent<Enemy>();
		enemy.initialize(this, type, side);
		enemy.wave = waveInd;
		enemies.Add(enemy);
		
		if (!Saves.curSaves.getEnemyIsShow(key)) {
			Saves.curSaves.setEnemyIsShow(key);
			panelNewEnemy.show(type, this);
		}
	}
	
	void btShopClick(object sender, EventArgs e) {
		panelShopGame.show(this);
	}
	
	public void updateGUI() {
		txtMoney.text = money.ToString();
		txtHealth.text = health.ToString();
		txtRash1.text = rashCount1.ToString();
		txtRash2.text = rashCount2.ToString();
		txtRash3.text = rashCount3.ToString();
	}
	
	public void disableGUI() {
		bottomMenu.btMachineGun.enabled = false;
		bottomMenu.btHeavyGun.enabled = false;
		bottomMenu.btSaws.enabled = false;
		bottomMenu.btLightning.enabled = false;
		bottomMenuUpgr.btUpgrade1.enabled = false;
		bottomMenuUpgr.btUpgrade2.enabled = false;
		btShop.enabled = false;
	}
	
	public void showLevelWaveText() {
		txtWave.text = (isChallenge ? "Challenge " : "Level ") + (levelIndex + 1) + " complete";
	}
	
	public void hideLaser() {
		// Nothing to hide: this level draws no laser (the Eye's aiming laser belongs to the super
		// weapons, which are not part of this code).
	}
	
	public void saveProgress() {
		Saves.save();
	}
}
