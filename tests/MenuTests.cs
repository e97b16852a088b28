/*
 * Checks the menus and the saved progress they change: upgrade bonus lookups, the option sliders,
 * the legal links, the achievement pages, the briefing and challenge panels, the encyclopedia,
 * ranks and statistics, and the shops. Each test seeds the saves through Scene.start, clicks its
 * way from MainMenu with Scene.run, and then checks the printed text, static settings or
 * MainMenu's state. Saves.load re-reads the saves in several tests to prove that a close, OK or
 * purchase wrote them.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void upgradeBonusCountsOnlyWhenBoughtAndNeverInAChallenge()
	{
		// HG 1-1 is bought, along with the whole SG 4-2 chain of three upgrades.
		Scene.start(s => { s.upgrHeavyGunIndex.Add("1-1"); s.upgrSawsIndex.AddRange(new[] { "4-2", "4-2-1", "4-2-2" }); });
		Assert.Equal(-1000f, Upgrades.getUpgr("HG 1", "price"));
		// The -1000 bonus brings the heavy gun's price down to 9000.
		Assert.Equal(9000, CannonHeavyGun.price);
		Assert.Equal(0f, Upgrades.getUpgr("EG 1", "damage"));
		// two bought bonuses of one modifier add up
		Assert.Equal(0.15f, Upgrades.getUpgr("SG 4-2", "critical"), 4);
		// Once Level.isChallenge is set, a bought bonus counts for nothing.
		Level.isChallenge = true;
		Assert.Equal(0f, Upgrades.getUpgr("HG 1", "price"));
	}

	[Fact]
	public void optionsSlidersSetTheVolumesAndCloseSaves()
	{
		Scene.start();
		// A drag of 50 raises the music to 0.75, and a drag of -50 lowers the sound to 0.25.
		string o = Scene.run("click MainMenu/btOptions", "wait 1", "drag panelOptions/sliderMusic 50", "drag panelOptions/sliderSound -50", "print SoundManager");
		Assert.Contains("audioSrcMusic volume 0.75", o);
		Assert.Contains("audioSrcSounds volume 0.25", o);
		Scene.run("click panelOptions/btClose", "wait 1");
		// Closing the options writes musicVol; the reload reads back 0.75.
		Saves.load();
		Assert.Equal(0.75f, Saves.curSaves.musicVol);
		Assert.Equal(MainMenuState.MENU, Engine.find("MainMenu").GetComponent<MainMenu>().state);
	}

	[Fact]
	public void aboutOpensTheLegalPagesAndReturnsToOptions()
	{
		Scene.start();
		string o = Scene.run("click MainMenu/btOptions", "wait 1", "click panelOptions/btAbout", "wait 1",
			"click panelAbout/btEula", "click panelAbout/btPrivancy", "click panelAbout/btTerms", "click panelOptions/btClose", "wait 1");
		// Each legal button logs an OpenURL with the matching Terms URL.
		Assert.Contains("OpenURL: " + Terms.urlForEULA(), o);
		Assert.Contains("OpenURL: " + Terms.urlForPrivacyPolicy(), o);
		Assert.Contains("OpenURL: " + Terms.urlForTOS(), o);
		// Close from About returns to the options, whose state is 0, with MainMenu in OPTIONS.
		Assert.Equal(0, Engine.find("panelOptions").GetComponent<PanelOptions>().state);
		Assert.Equal(MainMenuState.OPTIONS, Engine.find("MainMenu").GetComponent<MainMenu>().state);
	}

	[Fact]
	public void achievementsListEarnedInColourLockedGrayAndTurnPages()
	{
		Scene.start(s => s.achivGetted[1] = true);
		string o = Scene.run("click MainMenu/btPlay", "wait 1", "click MainMenu/btAchievements", "wait 1", "print panelAchievements");
		// Only achivGetted[1] (ach2) is earned, so the count is 1/24.
		Assert.Contains("panelAchievements/txtCount: 1/24", o);
		Assert.Contains("ach24/txtName: Commander", o);
		Transform buttons = Engine.find("panelAchievements/buttons").transform;
		Assert.NotEqual(0.6f, buttons.Find("ach2/txtName").GetComponent<exSpriteFont>().topColor.r);
		// A locked name is gray, with red 0.6; the earned ach2 is not.
		Assert.Equal(0.6f, buttons.Find("ach1/txtName").GetComponent<exSpriteFont>().topColor.r);
		Scene.run("click panelAchievements/page3", "wait 1.1");
		// Each page moves the buttons by 1000, so page 3 sits at -2000 and a swipe of 20 moves
		// back one page.
		Assert.Equal(-2000f, buttons.localPosition.x);
		Scene.run("swipe 20", "wait 1.1");
		Assert.Equal(-1000f, buttons.localPosition.x);
		Scene.run("click panelAchievements/btBack", "wait 1");
		Assert.Equal(MainMenuState.MAP, Engine.find("MainMenu").GetComponent<MainMenu>().state);
	}

	[Fact]
	public void briefingShowsTheLevelAndItsAchievementAndPlayLoadsTheScene()
	{
		Scene.start();
		string o = Scene.run("click MainMenu/btPlay", "wait 1", "click Map/level7", "wait 1", "print panelBriefing");
		Assert.Contains("panelBriefing/txtCurLevel: Level 7", o);
		Assert.Contains("panelBriefing/txtLord: ", o);
		Assert.Contains("panelBriefing/txtReconnaissance: ", o);
		Assert.Contains("panelBriefing/btBreafingAch", o);
		// The briefing's achievement button earns achivGetted[22], and Play loads the fon2 scene.
		Scene.run("click panelBriefing/btBreafingAch", "wait 0.1");
		Assert.True(Saves.curSaves.achivGetted[22]);
		Assert.Contains("LoadLevel: fon2", Scene.run("click panelBriefing/btPlay"));
	}

	[Fact]
	public void challengeShowsItsRulesAndCloseRestoresTheMap()
	{
		Scene.start(s => s.starsChallenge[0] = 1);
		string o = Scene.run("click MainMenu/btPlay", "wait 1", "click Map/challenge3", "wait 1", "print panelChallenge");
		Assert.Contains("txtCannonsType: Only Heavy Cannons", o);
		Assert.Contains("txtRewardTowerPoints: +400", o);
		// Opening challenge 3 sets the static LevelChallengeSettings: no machine guns and at most
		// 2 turrets.
		Assert.False(LevelChallengeSettings.machinegun);
		Assert.Equal(2, LevelChallengeSettings.maxCannons);
		Scene.run("click panelChallenge/btClose", "wait 1");
		Assert.Equal(MainMenuState.MAP, Engine.find("MainMenu").GetComponent<MainMenu>().state);
		o = Scene.run("click Map/challenge1", "wait 1", "print panelChallenge");
		// Challenge 1 is complete from the seeded star, so it shows spComplete and no reward.
		Assert.Contains("panelChallenge/spComplete", o);
		Assert.DoesNotContain("txtRewardTowerPoints", o);
	}

	[Fact]
	public void encyclopediaPutsUnseenEnemiesLastAndShowsTheSelectedOne()
	{
		Scene.start(s => s.setEnemyIsShow("walker1"));
		string o = Scene.run("click MainMenu/btEncyclopedia", "wait 0.1", "print encyclopedia/enemies");
		Assert.Contains("enemies/walker1 [walker1]", o);
		Assert.Contains("enemies/unit [empty poster]", o);
		// The seen walker1 comes first at x 0 with its poster and is the one selected; the unseen
		// unit shows the empty poster.
		Assert.Equal(0f, Engine.find("encyclopedia/enemies/walker1").transform.localPosition.x);
		Assert.Contains("enemies/txtTitle: " + EnemiesInfo.getEnemyInfoByName("walker1").name, o);
		Assert.Contains("enemies/txtWeakness: ", o);
	}

	[Fact]
	public void encyclopediaHelpShowsTheSelectedTopic()
	{
		Scene.start();
		string o = Scene.run("click MainMenu/btEncyclopedia", "wait 0.1", "click encyclopedia/help/item3", "print encyclopedia/help");
		Assert.Contains("help/txtTitle: Super weapons", o);
		Assert.Contains("help/txtDescr: The Eye", o);
	}

	[Fact]
	public void rankUpAwardsItsPointsAndTheNextDueRankFollows()
	{
		// 1600 added points make ranks due on the map: the first pays +100.
		Scene.start(s => s.towerPointsAdd = 1600);
		string o = Scene.run("click MainMenu/btPlay", "wait 1", "print panelRanks", "print Map");
		Assert.Contains("panelRanks/textAddTP: +100", o);
		Assert.Contains("Map/txtStoreysCount: 3", o);
		// OK saves 100 in towerPointsRanks[0] and brings up the next rank's +200.
		o = Scene.run("click panelRanks/btOk", "wait 2", "print panelRanks", "print panelRanksCurrent");
		Assert.Equal(100, Saves.curSaves.towerPointsRanks[0]);
		Assert.Contains("panelRanks/textAddTP: +200", o);
		Assert.Contains("panelRanksCurrent/txtRank: Private", o);
		Scene.run("click panelRanks/btOk", "wait 2");
		// After the second OK the reloaded saves give rank index 1.
		Saves.load();
		Assert.Equal(1, Saves.curSaves.getRangIndex());
	}

	[Fact]
	public void rankBadgeOpensTheStatistics()
	{
		Scene.start(s => { s.towerPointsRanks[0] = 100; s.stars[0] = 3; s.enemiesCount = 42; });
		string o = Scene.run("click MainMenu/btPlay", "wait 2", "print panelRanksCurrent", "click panelRanksCurrent/bgName", "wait 1", "print panelStatistic");
		Assert.Contains("panelRanksCurrent/txtRank: Private", o);
		Assert.Contains("txtTotalPoints: 250", o); // 100 for the rank, 50 + 100 for the achievements of the 3 stars
		Assert.Contains("txtEnemiesKilled: 42", o);
		// stars[0] = 3 counts as one gold tower and one finished basic level.
		Assert.Contains("txtGoldTowers: 1/30", o);
		Assert.Contains("txtBasicLevels: 1/15", o);
		Assert.Contains("txtNextRank: Next rank: 250/1500", o);
		Scene.run("click panelStatistic/btClose", "wait 1");
		Assert.Equal(MainMenuState.MAP, Engine.find("MainMenu").GetComponent<MainMenu>().state);
	}

	[Fact]
	public void shopAddsTowerPointsOnlyWhenPaid()
	{
		Scene.start();
		// A bundle that is not paid adds no points.
		Scene.run("click MainMenu/btPlay", "wait 1", "click MainMenu/btShop", "wait 1", "click panelShop/bundle2", "wait 1");
		Assert.Equal(0, Saves.curSaves.towerPointsAdd);
		IAPManagerAndroid.instance.testAnswersPaid = true;
		string o = Scene.run("click MainMenu/btShop", "wait 1", "click panelShop/bundle2", "wait 1", "print panelUpgrade");
		// Once paid, bundle2 adds 5500, the upgrade panel shows them and the shop closes.
		Assert.Equal(5500, Saves.curSaves.towerPointsAdd);
		Assert.Contains("panelUpgrade/txtPoints: 5500", o);
		Assert.False(Engine.find("panelShop").activeSelf);
	}

	[Fact]
	public void upgradeBuysWhenParentIsBoughtAndPointsSuffice()
	{
		Scene.start(s => s.towerPointsAdd = 400);
		// The second upgrade of the tab is shown first; it is Locked and not bought while its
		// parent is not bought.
		string o = Scene.run("click MainMenu/btPlay", "wait 1", "click Map/btUpgrade", "wait 1", "click panelUpgrade/tab_l", "click panelUpgrade/btNext", "click panelUpgrade/btBuy", "print panelUpgrade");
		Assert.Contains("txtState: Locked", o);
		Assert.Contains("txtEffect: +10% Damage", o);
		Scene.run("click panelUpgrade/btPrev", "click panelUpgrade/btBuy", "click panelUpgrade/btNext", "click panelUpgrade/btBuy");
		// Of the 400 points, 150 are left after both upgrades are bought, and a further click only
		// shows Bought.
		o = Scene.run("click panelUpgrade/btBuy", "print panelUpgrade");
		Assert.Contains("txtPoints: 150", o);
		Assert.Contains("txtState: Bought", o);
		Assert.Equal(0.1f, Upgrades.getUpgr("EG 1", "damage"));
		o = Scene.run("click panelUpgrade/btNext", "click panelUpgrade/btBuy", "print panelUpgrade");
		Assert.Contains("txtState: Not enough points", o);
		Saves.load();
		// The lightning list keeps the upgrades in buying order, parent first.
		Assert.Equal(new[] { "1", "1-1" }, Saves.curSaves.upgrLightningIndex.ToArray());
	}
}
