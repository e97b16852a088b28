/*
 * Drives the running game with Scene scripts of clicks, waits and prints, then checks level play:
 * building and upgrading turrets, aiming, damage and armour, the new turret and new enemy cards,
 * the ether shop, and victory scoring and saving. startLevel comes first in every test: it seeds
 * the saves through its callback, walks from the main menu into the chosen map entry and returns
 * the live Level. The helpers hold, place and win then change that Level directly to stop waves,
 * add standing enemies or force a victory. Assertions read the printed text, fields of Level,
 * Cannon and Enemy, the static Saves.curSaves, and the raw saves.xml from saveFile.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Read once from EnemiesInfo; tests compare placed UNIT enemies against it to tell untouched
	/// ones from damaged ones.
	/// </summary>
	static readonly int unitHealth = EnemiesInfo.getEnemyInfoByType(EnemyType.UNIT).health;

	/// <summary>
	/// Starts the host, goes to the map and plays "levelN" (briefing) or "challengeN" (challenge
	/// panel); the new turret card is dismissed unless keepCard.
	/// </summary>
	static Level startLevel(string map, Action<Saves> prepare = null, bool keepCard = false)
	{
		// prepare goes to Scene.start; tests use it to seed the saves the run starts with, such as
		// bought upgrades, stars or seen enemies.
		Scene.start(prepare);
		// Map entries named "challenge…" open the challenge panel and every other entry opens the
		// briefing; both panels start the level with btPlay.
		string panel = map.StartsWith("challenge") ? "panelChallenge" : "panelBriefing";
		Scene.run("click MainMenu/btPlay", "wait 1", "click Map/" + map, "wait 1", "click " + panel + "/btPlay", "wait 0.1");
		Level level = Engine.find("Level").GetComponent<Level>();
		// panelNewCannon.state 1 is the card on screen; the card test sees it become 2 once OK and
		// the hide are over.
		if (!keepCard && level.panelNewCannon.state == 1)
			Scene.run("click panelNewCannon/btOk", "wait 1");
		return level;
	}

	static void seen(Saves s)
	{
		// Every EnemyType name, lowercased, is marked as shown, so no new-enemy card puts the
		// level into GameState.HELP in the middle of a test.
		foreach (string n in Enum.GetNames(typeof(EnemyType)))
			s.setEnemyIsShow(n.ToLower());
	}

	// the level's own waves stay away, so only placed enemies fight
	static void hold(Level level)
	{
		// Only the first wave's delay is raised; the tests wait a few seconds at most, far below
		// 1000.
		level.levelManager.waves[0].delay = 1000;
	}

	// an enemy standing still (a long shock) at x, as Level.spawnEnemy makes one
	static Enemy place(Level level, EnemyType type, float x)
	{
		GameObject go = new GameObject(type.ToString().ToLower());
		go.transform.parent = level.transform;
		// Walkers need their own subclasses; every other type is a plain Enemy.
		Enemy e = type == EnemyType.WALKER1 ? go.AddComponent<Walker1>() : type == EnemyType.WALKER2 ? go.AddComponent<Walker2>() : go.AddComponent<Enemy>();
		// Negative x faces -1 and any other x, including 0, faces 1.
		e.initialize(level, type, x < 0 ? -1 : 1);
		e.levelX = x;
		go.transform.localPosition = new Vector3(x, 0, 0);
		e.shockTime = 1000;
		level.enemies.Add(e);
		return e;
	}

	// no wave and no enemy left: the victory comes with this health
	static string win(Level level, int health)
	{
		// Clearing the waves leaves nothing to fight, so the victory panel is up within the 2 s
		// wait, and it is scored from the health set here; for example, 40 gives one star and "Not
		// Bad".
		level.levelManager.waves.Clear();
		level.health = health;
		return Scene.run("wait 2", "print panelVictory");
	}

	static string saveFile()
	{
		// Read as raw XML text, so tests can look for serialized tags such as <rashCount1>.
		return File.ReadAllText(Path.Combine(Application.persistentDataPath, "saves.xml"));
	}

	[Fact]
	public void turretStatsFillTheInfoPanelFromTheTurretsOwnRows()
	{
		Level level = startLevel("level1");
		level.money = 100000;
		string[] buttons = { "btMachineGun", "btHeavyGun", "btSaws", "btLightning" };
		string[] letters = { "m", "h", "s", "l" }, keys = { "1", "2", "3-1", "3-2", "4-1", "4-2" };
		// The t-th build button fills the t-th cell, so cells[t] holds turret type t + 1.
		for (int t = 0; t < 4; t++)
		{
			string o = Scene.run("click bottomMenu/" + buttons[t], "print bottomMenu/unitInfoPanel");
			Cannon c = level.cells[t].cannon;
			Assert.Equal(t + 1, c.type);
			// The base row of each turret is its letter plus "1", for example "h1" for the heavy
			// gun.
			Assert.Contains("unitInfoPanel/txtName: " + CannonInfo.getArr(letters[t] + "1")[6], o);
			Assert.Contains("unitInfoPanel/txt1: " + c.getUpgradeParams(0)[2], o);
			Assert.Contains("unitInfoPanel/txt3: " + c.getUpgradeParams(0)[4], o);
			Assert.Contains("unitInfoPanel/sp2 [rate_of_fire]", o);
			// The six upgrade rows "1", "2", "3-1", "3-2", "4-1", "4-2" must match
			// getUpgradeParams 0 to 5: index 2 against getArr column 9 and index 4 against
			// getCannonInfo column 10.
			for (int i = 0; i < 6; i++)
			{
				Assert.Equal(c.getUpgradeParams(i)[2], CannonInfo.getArr(letters[t] + keys[i])[9]);
				Assert.Equal(c.getUpgradeParams(i)[4], CannonInfo.getCannonInfo(letters[t] + keys[i])[10]);
			}
		}
		// cell2 holds the heavy gun built at t = 1, so the upgrade menu shows its name and its
		// "h1" colour.
		string s = Scene.run("click Level/cell2", "print bottomMenuUpgr/unitInfoPanel");
		Assert.Contains("unitInfoPanel/txtName: Heavy Cannon \"Axe\"", s);
		Assert.Contains("unitInfoPanel/txt2: Slow", s);
		Assert.Equal((Color)CannonInfo.getArr("h1")[0], level.bottomMenuUpgr.unitInfoPanel.txt1.topColor);
	}

	[Fact]
	public void eachTurretTypeIsBuiltForItsPriceAndShortMoneyOpensThePopup()
	{
		Level level = startLevel("level1", s => s.upgrHeavyGunIndex.Add("1-1"));
		// With upgrade HG 1-1 the heavy gun costs 9000, so 5000 + 9000 + 9000 + 8000 = 31000 pays
		// for exactly one turret of each type and leaves 0.
		level.money = 5000 + 9000 + 9000 + 8000;
		string o = Scene.run("click bottomMenu/btMachineGun", "click bottomMenu/btHeavyGun", "click bottomMenu/btSaws", "click bottomMenu/btLightning", "print Level");
		for (int t = 1; t <= 4; t++)
			Assert.Contains("Level/cell" + t + "/cannon turret " + t + " level 0", o);
		Assert.Contains("Level/txtMoney: 0", o);
		// A fifth build with no money left opens the popup, and the fifth cell stays empty.
		o = Scene.run("click bottomMenu/btMachineGun", "wait 1", "print panelInfo");
		Assert.Contains("panelInfo/panel/txtName: Not enough money", o);
		Assert.Null(level.cells[4].cannon);
	}

	[Fact]
	public void upgradeMovesTheTurretToItsBranchAndTheCoilsSecondBranchFiresBallLightning()
	{
		Level level = startLevel("level2", seen);
		hold(level);
		level.money = 100000;
		// A coil for 8000, then btUpgrade1 for 13000 and btUpgrade2 for 22000, brings it to level
		// 3 on the 3-2 branch.
		string o = Scene.run("click bottomMenu/btLightning", "click Level/cell1", "click bottomMenuUpgr/btUpgrade1", "click bottomMenuUpgr/btUpgrade2", "print Level", "print bottomMenuUpgr");
		Cannon c = level.cells[0].cannon;
		Assert.Contains("Level/cell1/cannon turret 4 level 3", o);
		// 100000 - 8000 - 13000 - 22000 = 57000.
		Assert.Contains("Level/txtMoney: " + (100000 - 8000 - 13000 - 22000), o);
		Assert.Contains("unitInfoPanel/txtName: Lightning Coil \"Tempest\"", o);
		Assert.Contains("unitInfoPanel/txt1: 25-30", o);
		Assert.Same(c.modifers3_2, c.modifers);
		Assert.Equal(40, c.shells);
		Scene.run("wait 2");
		// The wait of 2 s comes first; then an enemy on the left at -200 draws a BulletElectroGun2
		// within 0.1 s, and it is damaged within 1 s.
		Enemy e = place(level, EnemyType.UNIT, -200);
		Scene.run("wait 0.1");
		Assert.Contains(level.bullets, b => b is BulletElectroGun2);
		Scene.run("wait 1");
		Assert.True(e.health < unitHealth);
	}

	[Fact]
	public void turretsKillEnemiesForMoneyAndEnemiesAtTheTowerHurtIt()
	{
		Level level = startLevel("level1");
		// Without seen, the first UNIT brings its card, and the level sits in GameState.HELP until
		// OK.
		Scene.run("click bottomMenu/btMachineGun", "wait 4");
		Assert.Equal(GameState.HELP, level.state);
		string o = Scene.run("click panelNewEnemy/btOk", "wait 25", "print Level");
		Assert.Equal(2, Saves.curSaves.enemiesCount);
		// Two kills are counted, yet the tower has taken at least two units' worth of damage from
		// the wave on the right.
		Assert.True(Saves.curSaves.towerDamage >= 2 * unitHealth);
		// the first wave (the two on the left) is over and pays its money
		Assert.Contains("Level/txtMoney: " + (12000 - 5000 + 2 * 300 + level.levelManager.waves[0].money), o);
		Assert.Contains("enemy UNIT health " + unitHealth + " at 60", o);
		Assert.True(level.health < 100);
		// With health 1, the unit still at the tower ends the game within the 2 s wait; the main
		// menu loads and the two kills are saved.
		level.health = 1;
		Assert.Contains("LoadLevel: main menu", Scene.run("wait 2"));
		Assert.Contains("<enemiesCount>2</enemiesCount>", saveFile());
	}

	[Fact]
	public void newTurretCardHoldsTheGameUntilOkAndItsHideEnds()
	{
		// keepCard leaves the card up so its contents and the paused state can be checked.
		Level level = startLevel("level1", null, true);
		string o = Scene.run("wait 4", "print panelNewCannon");
		Assert.Contains("panelNewCannon/card [m1_poster]", o);
		Assert.Contains("panelNewCannon/txtName: Machine Gun \"Wasp\"", o);
		Assert.Contains("panelNewCannon/txtDescription: A fast machine gun. Good against infantry.", o);
		Assert.Contains("panelNewCannon/txtFeature2: Weak against armor", o);
		Assert.Equal(Utilites.HexToRGB("FF4200"), level.panelNewCannon.txtFeature2.topColor);
		Assert.Equal(GameState.HELP, level.state);
		// No enemies appear while the card holds the game in GameState.HELP.
		Assert.Empty(level.enemies);
		// After OK the game stays in HELP for 0.2 s and is back in GAME by 0.7 s, so play resumes
		// only after the card's hide is over.
		Scene.run("click panelNewCannon/btOk", "wait 0.2");
		Assert.Equal(GameState.HELP, level.state);
		Scene.run("wait 0.5");
		Assert.Equal(GameState.GAME, level.state);
		Assert.Equal(2, level.panelNewCannon.state);
	}

	[Fact]
	public void newEnemyCardShowsItsInfoHidesTheWaveIconsAndOkResumesAndSaves()
	{
		// Four types are already shown, so UNIT2 ("unit2", Heavy Infantry) is the first unseen
		// enemy and its card comes up within 10 s.
		Level level = startLevel("level6", s => s.enemiesShown.AddRange(new[] { "unit", "parashut", "walker1", "walker2" }));
		string o = Scene.run("wait 10", "print panelNewEnemy", "print Level");
		Assert.Contains("panelNewEnemy/card [unit2]", o);
		Assert.Contains("panelNewEnemy/txtName: Heavy Infantry", o);
		Assert.Contains("panelNewEnemy/iconDef [machinegun]", o);
		Assert.Contains("panelNewEnemy/iconWeak [heavygun]", o);
		// The wave icons are gone while the card is up and come back in the Level print after the
		// last OK.
		Assert.DoesNotContain("waveIconLeft", o);
		Assert.Equal(GameState.HELP, level.state);
		// OK: the game resumes and saves, then the armored bug of the same wave shows its card
		o = Scene.run("click panelNewEnemy/btOk", "wait 1", "print panelNewEnemy");
		Assert.Contains("<string>unit2</string>", saveFile());
		Assert.Contains("panelNewEnemy/card [armored_bug]", o);
		Assert.Contains("panelNewEnemy/txtName: Armored Bug", o);
		// The armored bug's card has neither iconDef nor iconWeak.
		Assert.DoesNotContain("icon", o);
		o = Scene.run("click panelNewEnemy/btOk", "wait 1", "print Level");
		Assert.Equal(GameState.GAME, level.state);
		Assert.Contains("Level/waveIconLeft", o);
	}

	[Fact]
	public void etherShopPausesAddsNothingUnpaidAndThePaidBundleToLevelAndSave()
	{
		Level level = startLevel("level7", seen);
		// Opening the shop puts the level in GameState.MENU.
		string o = Scene.run("click Level/btShop", "wait 1", "print panelShopGame");
		Assert.Equal(GameState.MENU, level.state);
		Assert.Contains("panelShopGame/btEtherYellow2", o);
		// With testAnswersPaid unset, the purchase is logged as not paid and the yellow count
		// stays 0 in both the level and the save.
		Assert.Contains("purchase 7: not paid", Scene.run("click panelShopGame/btEtherYellow2", "wait 0.1"));
		Assert.Equal(0, level.rashCount3 + Saves.curSaves.rashCount3);
		Scene.run("click panelShopGame/btClose", "wait 1");
		Assert.Equal(GameState.GAME, level.state);
		Assert.False(level.panelShopGame.gameObject.activeSelf);
		// Paid answers from here on: the same bundle then adds 12 yellow charges to the level and
		// to saves.xml, and the level is back in GAME.
		IAPManagerAndroid.instance.testAnswersPaid = true;
		o = Scene.run("click Level/btShop", "wait 1", "click panelShopGame/btEtherYellow2", "wait 1", "print Level");
		Assert.Contains("Level/txtRash3: 12", o);
		Assert.Contains("<rashCount3>12</rashCount3>", saveFile());
		Assert.Equal(GameState.GAME, level.state);
	}

	[Fact]
	public void victoryCountsStarsAndPointsSavesAndOkLoadsTheMenuWithUpgradesFlagged()
	{
		Level level = startLevel("level1", seen);
		// Four machine guns at 5000 each use up the 20000.
		level.money = 20000;
		Scene.run("click bottomMenu/btMachineGun", "click bottomMenu/btMachineGun", "click bottomMenu/btMachineGun", "click bottomMenu/btMachineGun", "wait 5");
		Achivements.readBreafing = true; // an achievement earned during the level (100), with the first win (50) and 3 stars (100)
		string o = Scene.run("wait 25", "print panelVictory", "print Level");
		Assert.Equal(GameState.LEVEL_COMPLETE, level.state);
		Assert.Contains("Level/txtWave: Level 1 complete", o);
		Assert.Contains("panelVictory/txtAward: Excellent", o);
		Assert.Contains("panelVictory/txtNumCompleteLevel: 800", o);
		// 5 kills × 300 and the waves' money left, one point per 300
		int moneyPoints = (5 * 300 + level.levelManager.waves.Sum(w => w.money)) / 300;
		Assert.Contains("panelVictory/txtNumSaveMoney: " + moneyPoints, o);
		Assert.Contains("panelVictory/txtNumSaveTower: 10", o);
		// 800 + 10 + 250 = 1060, and the money points come on top.
		Assert.Contains("panelVictory/txtNumAchivements: 250", o);
		Assert.Contains("panelVictory/txtPoints: +" + (1060 + moneyPoints), o);
		Assert.Contains("LoadLevel: main menu", Scene.run("click panelVictory/btOk"));
		Assert.True(Utilites.showUpgradeMenu);
		// Saves.load re-reads the file, so these checks see what was written and not only the
		// values in memory.
		Saves.load();
		Assert.Equal(3, Saves.curSaves.stars[0]);
		Assert.Equal(1060 + moneyPoints, Saves.curSaves.towerPoints[0]);
		Assert.Equal(5, Saves.curSaves.enemiesCount);
	}

	[Fact]
	public void infoPopupOkWorksOnlyAfterItHasGrownIn()
	{
		Level level = startLevel("level1");
		// No money, so the saws button opens the "Not enough money" popup.
		level.money = 0;
		// This OK comes before the popup has grown in, so it is ignored and the popup is still up
		// at full scale a second later.
		string o = Scene.run("click bottomMenu/btSaws", "click panelInfo/panel/btOk", "wait 1", "print panelInfo");
		Assert.Contains("panelInfo/panel/txtName: Not enough money", o);
		Assert.True(level.panelInfo.isShow);
		Assert.Equal(Vector3.one, level.panelInfo.panel.transform.localScale);
		// Once the popup is at full scale, OK hides it and deactivates it within 0.5 s.
		Scene.run("click panelInfo/panel/btOk", "wait 0.5");
		Assert.False(level.panelInfo.isShow);
		Assert.False(level.panelInfo.gameObject.activeSelf);
	}

	[Fact]
	public void heavyCannonAimsWithItsOffsetsAndSplashesTheOthersInRadius()
	{
		Level level = startLevel("level2", s => { seen(s); s.upgrHeavyGunIndex.Add("3-2-3"); });
		hold(level);
		level.money = 100000;
		// cells 1, 2: column 1 (left, right); cells 3, 4: column 2
		Scene.run("click bottomMenu/btHeavyGun", "click bottomMenu/btHeavyGun", "click bottomMenu/btHeavyGun", "click bottomMenu/btHeavyGun");
		Cannon c1 = level.cells[0].cannon, c3 = level.cells[2].cannon, c4 = level.cells[3].cannon;
		// The near unit stands 40 from the left walker at -200, and the far one stands 100 from
		// it.
		Enemy w1 = place(level, EnemyType.WALKER1, -200), w2 = place(level, EnemyType.WALKER2, 200);
		Enemy near = place(level, EnemyType.UNIT, -240), far = place(level, EnemyType.UNIT, -300);
		Scene.run("wait 0.2");
		// c3 is expected to aim 10 degrees above this base angle and c4 5 degrees below it; c1
		// keeps angle 0.
		float straight = Mathf.Atan2(20 - 25, 200 - 40) * Mathf.Rad2Deg;
		Assert.Equal(straight + 10, c3.targetAngle, 0.01f);
		Assert.Equal(straight - 5, c4.targetAngle, 0.01f);
		Assert.Equal(0f, c1.targetAngle);
		Scene.run("wait 3.3");
		Assert.Equal(Quaternion.identity, c1.twr.transform.rotation);
		// Shells spent by c1 and c3, each starting from 30; every shell costs the near unit 5 and
		// leaves the far unit whole.
		int fired = 30 - c1.shells + 30 - c3.shells;
		Assert.True(c3.shells < 30);
		Assert.Equal(unitHealth - 5 * fired, near.health);
		Assert.Equal(unitHealth, far.health);
		Scene.run("click Level/cell3", "click bottomMenuUpgr/btUpgrade1", "click bottomMenuUpgr/btUpgrade2");
		// After two more upgrades the splash is 30 + 30 * 2 / 10 = 36, in integer arithmetic.
		Assert.Equal(30 + 30 * 2 / 10, ((CannonHeavyGun)c3).getSplashDamage());
		Assert.True(c1.shells < 30, "the heavy cannon in column 1 fires straight ahead");
	}

	[Fact]
	public void lightningBoltStrikesTheNearestOnItsSideAndJumpsCounterTimes()
	{
		Level level = startLevel("level2", seen);
		hold(level);
		Scene.run("click bottomMenu/btLightning", "wait 2");
		// The four units on the left stand at -210, -150, -190 and -170; the one on the right
		// stands at 120.
		Enemy[] left = { place(level, EnemyType.UNIT, -210), place(level, EnemyType.UNIT, -150), place(level, EnemyType.UNIT, -190), place(level, EnemyType.UNIT, -170) };
		Enemy right = place(level, EnemyType.UNIT, 120);
		Scene.run("wait 0.2");
		// -150 is nearest to the centre on the left and is struck, -170 and -190 are struck next,
		// and -210 is untouched; the enemy on the right is untouched too, though it is nearer than
		// any of them.
		Assert.Equal(new[] { false, true, true, true }, left.Select(e => e.health < unitHealth).ToArray());
		Assert.Equal(unitHealth, right.health);
	}

	[Fact]
	public void upgradesFollowTheBranchOrderAndShortMoneyIsRefused()
	{
		Level level = startLevel("level2", seen);
		hold(level);
		// Two machine guns cost 10000, leaving too little for the first upgrade, which is refused
		// with the turret still at upgradeInd 0.
		string o = Scene.run("click bottomMenu/btMachineGun", "click bottomMenu/btMachineGun", "click Level/cell1", "click bottomMenuUpgr/btUpgrade1", "wait 1", "print panelInfo");
		Assert.Contains("panelInfo/panel/txtName: Not enough money", o);
		Assert.Equal(0, level.cells[0].cannon.upgradeInd);
		Assert.Equal(level.levelManager.money - 10000, level.money);
		level.money = 100000;
		// the turret's level after each click of btUpgrade1 / btUpgrade2 (a hidden button does nothing)
		Func<int, string, int[]> path = (cell, clicks) =>
		{
			Scene.run("click Level/cell" + (cell + 1));
			return clicks.Select(b => { Scene.run("click bottomMenuUpgr/btUpgrade" + b); return level.cells[cell].cannon.upgradeInd; }).ToArray();
		};
		// Cell 1 with "211211" goes 0 (btUpgrade2 is hidden), 1, 2, 2 (hidden again), 4, 4.
		Assert.Equal(new[] { 0, 1, 2, 2, 4, 4 }, path(0, "211211"));
		// Cell 2 with "12211" goes 1, 3 (the second branch), 3, 5, 5.
		Assert.Equal(new[] { 1, 3, 3, 5, 5 }, path(1, "12211"));
		// 100000 - 40000 - 42000 = 18000.
		Assert.Equal(100000 - (8000 + 13000 + 19000) - (8000 + 14000 + 20000), level.money);
		Assert.Contains("unitInfoPanel/txtName: Machine Gun \"Red Hornet\"", Scene.run("print bottomMenuUpgr"));
	}

	[Fact]
	public void challengeRefusesForbiddenTypesTurretsPastMaxAndUpgradesPastItsLevel()
	{
		// challenge 3: only heavy cannons, at most 2, one upgrade; tower health 100, one yellow charge
		Level level = startLevel("challenge3", s => { seen(s); s.upgrHeavyGunIndex.Add("1-1"); s.rashCount1 = 5; });
		hold(level);
		// The challenge's own values replace the saves: health 100, no red charges even though the
		// save holds 5, and one yellow charge.
		Assert.Equal(new[] { 100, 0, 1, level.levelManager.money }, new[] { level.health, level.rashCount1, level.rashCount3, level.money });
		level.money = 40000;
		string o = Scene.run("click bottomMenu/btMachineGun", "wait 1", "print panelInfo");
		Assert.Contains("panelInfo/panel/txtName: Not allowed in this challenge", o);
		// In a challenge the HG 1-1 bonus is ignored, so each heavy gun costs 10000; two are
		// built, 40000 - 20000 = 20000, and the third build is refused.
		o = Scene.run("click bottomMenu/btHeavyGun", "click bottomMenu/btHeavyGun", "click bottomMenu/btHeavyGun", "print panelInfo", "print Level");
		Assert.Contains("panelInfo/panel/txtName: Turrets limit reached", o);
		Assert.Contains("Level/cell2/cannon turret 2", o);
		Assert.DoesNotContain("cell3/cannon", o);
		Assert.Equal(20000, level.money);
		// The first upgrade costs 14000 and is allowed; the second is refused by the challenge.
		o = Scene.run("click Level/cell1", "click bottomMenuUpgr/btUpgrade1", "click bottomMenuUpgr/btUpgrade1", "print panelInfo");
		Assert.Equal(1, level.cells[0].cannon.upgradeInd);
		Assert.Contains("panelInfo/panel/txtName: Not allowed in this challenge", o);
		Assert.Equal(20000 - 14000, level.money);
	}

	[Fact]
	public void firstClearOfLevelOneAwardsAtLeast800()
	{
		// Health 40 gives one star, "Not Bad" and the first-clear 800.
		string o = win(startLevel("level1"), 40);
		Assert.Contains("panelVictory/txtAward: Not Bad", o);
		Assert.Contains("panelVictory/txtNumCompleteLevel: 800", o);
		Assert.Equal(1, Saves.curSaves.stars[0]);
		// a replay from 1 star to 3 earns towerPoints2 + towerPoints3 with no minimum
		o = win(startLevel("level1", s => s.stars[0] = 1), 95);
		Assert.Contains("panelVictory/txtNumCompleteLevel: 200", o);
		Assert.Equal(3, Saves.curSaves.stars[0]);
	}

	[Fact]
	public void firstWinOfLevelOneEarnsItsAchievement()
	{
		string o = win(startLevel("level1"), 40);
		// achivGetted[0] is set on the first win and shows as 50 achievement points.
		Assert.True(Saves.curSaves.achivGetted[0]);
		Assert.Contains("panelVictory/txtNumAchivements: 50", o);
	}

	[Fact]
	public void starsFollowTheHealthThresholds()
	{
		// Thresholds: 90 gives 3 stars, 89 and 50 give 2, and 49 gives 1; the tower points are
		// health / 10 in integer division, for example 89 / 10 = 8.
		foreach (var (health, stars, award) in new[] { (90, 3, "Excellent"), (89, 2, "Good"), (50, 2, "Good"), (49, 1, "Not Bad") })
		{
			string o = win(startLevel("level2"), health);
			Assert.Contains("panelVictory/txtAward: " + award, o);
			Assert.Contains("panelVictory/txtNumSaveTower: " + health / 10, o);
			// Level 2 keeps its stars at index 1 of the reloaded saves.
			Saves.load();
			Assert.Equal(stars, Saves.curSaves.stars[1]);
		}
	}

	[Fact]
	public void etherDropsAndTheChallengeRewardIsPaidOnlyOnTheFirstClear()
	{
		Level level = startLevel("level3");
		// The first clear of level 3 drops one red charge into the level and the save.
		Assert.Contains("iconEtherium [underbutton_red]", win(level, 100));
		Assert.Equal(1, level.rashCount1);
		Assert.Contains("<rashCount1>1</rashCount1>", saveFile());
		// With stars[2] already set, the replay drops nothing.
		level = startLevel("level3", s => s.stars[2] = 1);
		Assert.DoesNotContain("iconEtherium", win(level, 100));
		Assert.Equal(0, level.rashCount1);
		level = startLevel("challenge1");
		// The first clear of challenge 1 pays LevelChallengeSettings.towerPoints, one red charge
		// and one challenge star.
		Assert.Contains("panelVictory/txtNumCompleteLevel: " + LevelChallengeSettings.towerPoints, win(level, 100));
		Assert.Equal(new[] { 1, 1 }, new[] { Saves.curSaves.rashCount1, Saves.curSaves.starsChallenge[0] });
		level = startLevel("challenge1", s => s.starsChallenge[0] = 1);
		// A replay pays only 20 and no charge.
		Assert.Contains("panelVictory/txtNumCompleteLevel: 20", win(level, 100));
		Assert.Equal(0, Saves.curSaves.rashCount1);
	}

	[Fact]
	public void paidBundlesGoToTheirColourAndRandomOnesOnlyToOpenColours()
	{
		// level 5 opens the blue ether (wave), not yet the yellow (bomb)
		Level level = startLevel("level5", seen);
		IAPManagerAndroid.instance.testAnswersPaid = true;
		Scene.run("click Level/btShop", "wait 1", "click panelShopGame/btEtherBlue1", "wait 1");
		// btEtherBlue1 adds 3 blue charges.
		Assert.Equal(3, level.rashCount2);
		string o = Scene.run("click Level/btShop", "wait 1", "print panelShopGame", "click panelShopGame/btEtherRandom2", "wait 1");
		Assert.DoesNotContain("btEtherYellow", o);
		Assert.Equal(0, level.rashCount3);
		// The random bundle of 15 goes only to red and blue; the yellow button is not offered and
		// yellow stays 0.
		Assert.Equal(3 + 15, level.rashCount1 + level.rashCount2);
		int[] counts = { level.rashCount1, level.rashCount2, level.rashCount3 };
		Saves.load();
		Assert.Equal(counts, new[] { Saves.curSaves.rashCount1, Saves.curSaves.rashCount2, Saves.curSaves.rashCount3 });
	}

	[Fact]
	public void onlyTheLastCampaignLevelEndsInCongratulations()
	{
		// Winning level 15 and pressing OK leads to congratulations with showUpgradeMenu false;
		// winning challenge 15 leads to the main menu with it true.
		win(startLevel("level15"), 100);
		Assert.Contains("LoadLevel: congratulations", Scene.run("click panelVictory/btOk"));
		Assert.False(Utilites.showUpgradeMenu);
		win(startLevel("challenge15"), 100);
		Assert.Contains("LoadLevel: main menu", Scene.run("click panelVictory/btOk"));
		Assert.True(Utilites.showUpgradeMenu);
	}

	[Fact]
	public void aClickOnAFreeCellChoosesItForTheNextBuildAndHidesTheUpgradeMenu()
	{
		Level level = startLevel("level2", seen);
		hold(level);
		level.money = 100000;
		// The click on the built cell1 opens its upgrade menu, and the click on the free cell7
		// hides that menu and chooses cell7; the heavy gun goes there, and the saws then take the
		// next free cell2.
		Scene.run("click bottomMenu/btMachineGun", "click Level/cell1", "click Level/cell7", "click bottomMenu/btHeavyGun", "click bottomMenu/btSaws");
		Assert.False(level.bottomMenuUpgr.gameObject.activeSelf);
		Assert.Equal(new[] { 1, 3, 2 }, new[] { level.cells[0], level.cells[1], level.cells[6] }.Select(c => c.cannon.type).ToArray());
	}

	[Fact]
	public void theTowerHasTheStoreysOfTheRankOrOfTheChallenge()
	{
		// no rank yet: 3 storeys, the 12 cells of rows 1 to 3
		Level level = startLevel("level2", seen);
		hold(level);
		level.money = 1000000;
		// Thirteen builds and then a build on cell13 give the limit popup, and only 12 cells get a
		// turret.
		string o = Scene.run(Enumerable.Repeat("click bottomMenu/btMachineGun", 13).Append("click Level/cell13").Append("click bottomMenu/btMachineGun").Append("wait 1").Append("print panelInfo").ToArray());
		Assert.Contains("panelInfo/panel/txtName: Turrets limit reached", o);
		Assert.Equal(12, level.cells.Count(c => c.cannon));
		// the third rank gives a fourth storey
		level = startLevel("level2", s => { seen(s); s.towerPointsRanks[2] = 300; });
		hold(level);
		// cell16 takes a turret on the fourth storey, while cell17 stays empty.
		Scene.run("click Level/cell16", "click bottomMenu/btMachineGun", "click Level/cell17", "click bottomMenu/btMachineGun");
		Assert.Equal(new[] { 4, 1 }, new[] { level.storeys, level.cells[15].cannon.type });
		Assert.Null(level.cells[16].cannon);
		// challenge 10: towerLevel 5
		level = startLevel("challenge10", seen);
		hold(level);
		// cell20 takes a turret under challenge 10.
		Scene.run("click Level/cell20", "click bottomMenu/btLightning");
		Assert.Equal(4, level.cells[19].cannon.type);
	}

	[Fact]
	public void eachWavePaysItsMoneyWhenItIsOverRaisedByTheWaveUpgrade()
	{
		// the tower upgrade 3-2: +30% money from waves
		Level level = startLevel("level1", s => { seen(s); s.upgrTowerIndex.Add("3-2"); });
		// The payments are read before any wave is played.
		int[] pay = level.levelManager.waves.Select(w => w.money).ToArray();
		// the machine gun on the left kills wave 1; wave 2 stands at the tower on the right
		string o = Scene.run("click bottomMenu/btMachineGun", "wait 25", "print Level");
		// The raised payment is cast to int, so any fraction is cut off.
		Assert.Contains("Level/txtMoney: " + (12000 - 5000 + 2 * 300 + (int)(pay[0] * 1.3f)), o);
		Assert.Contains("enemy UNIT health " + unitHealth + " at 60", o);
	}

	[Fact]
	public void aHitSetsFireThatBurnsForSecondsAndArmourStopsAPartOfEachHitLessTheIgnoredFraction()
	{
		Level level = startLevel("level2", s => { seen(s); s.upgrHeavyGunIndex.Add("3-1-2"); });
		hold(level);
		level.money = 100000;
		// Build order: a machine gun in cell1, a heavy gun in cell2 (upgraded twice), then a coil
		// in cell3.
		Scene.run("click bottomMenu/btMachineGun", "click bottomMenu/btHeavyGun", "click Level/cell2", "click bottomMenuUpgr/btUpgrade1", "click bottomMenuUpgr/btUpgrade1", "click bottomMenu/btLightning", "wait 2");
		Cannon gun = level.cells[0].cannon, heavy = level.cells[1].cannon, coil = level.cells[2].cannon;
		// a turret whose fire chance is 1: its first hit sets the enemy on fire
		gun.modifers["fireUp"] = 1f;
		Enemy burning = place(level, EnemyType.UNIT, -200);
		Scene.run("wait 0.5");
		Assert.True(burning.burnTime > 0);
		// a burning enemy loses 5 health a second for 3 seconds
		Enemy e = place(level, EnemyType.UNIT, 600);
		e.burnTime = 3;
		Scene.run("wait 4");
		Assert.InRange(e.health, unitHealth - 16, unitHealth - 14);
		int left = e.health;
		// After the 3 s are over, no more health is lost.
		Scene.run("wait 2");
		Assert.Equal(left, e.health);
		// armour stops 3 (Light) or 8 (Heavy) of each hit, never more than the hit; the heavy cannon 3-1 ignores 30% of it
		Enemy unit = place(level, EnemyType.UNIT, 600), light = place(level, EnemyType.UNIT2, 600), bug = place(level, EnemyType.ARMORED_BUG, 600), bug2 = place(level, EnemyType.ARMORED_BUG, 600);
		int lightHealth = light.health, bugHealth = bug.health;
		// Hits of 20: the unit loses 20, Light armour loses 20 - 3 = 17, and Heavy armour loses 20
		// - 8 = 12; the heavy cannon's hit loses 14, so only 6 is stopped.
		unit.hit(20, coil);
		light.hit(20, coil);
		bug.hit(20, coil);
		bug2.hit(20, heavy);
		Assert.Equal(new[] { unitHealth - 20, lightHealth - 17, bugHealth - 12, bugHealth - 14 }, new[] { unit.health, light.health, bug.health, bug2.health });
		// A hit of 5 against armour of 8 takes nothing and never heals.
		bug.hit(5, coil);
		Assert.Equal(bugHealth - 12, bug.health);
	}
}
