// The host's part: the main menu scene as the editor would have laid it out.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MenuScene
{
	/// <summary>
	/// These are the encyclopedia button names in display order. Each is also a sprite name that
	/// Host.common lists in the atlas, and button i sits at x = i × 205.
	/// </summary>
	static readonly string[] enemies = { "unit", "unit2", "parashut", "armored_bug", "walker1", "walker2" };

	public static void build()
	{
		Host.common();

		GameObject root = new GameObject("MainMenu");
		root.AddComponent<Camera>();
		MainMenu mm = root.AddComponent<MainMenu>();
		mm.leftBound = new Vector3(-400, 0, 0);
		// MainMenu keeps these as Transforms, so only the transform of each new component's object
		// is stored.
		mm.mainContainerTop = Host.add<exViewportPosition>(root.transform, "mainContainerTop").transform;
		mm.mainContainerBottom = Host.add<exViewportPosition>(root.transform, "mainContainerBottom").transform;
		mm.btOptions = Host.add<exButton>(root.transform, "btOptions").transform;
		// The gear gets a BtOptions so it can spin back when the options panel closes.
		mm.btOptions.gameObject.AddComponent<BtOptions>();

		mm.panelOptions = Host.add<PanelOptions>(null, "panelOptions", 0, 800);
		mm.panelOptions.panelAbout = Host.add<PanelAbout>(null, "panelAbout", 0, 800);

		mm.panelAchievements = achievements();
		mm.panelShop = Host.add<PanelShop>(null, "panelShop", 0, 800);
		mm.panelShop.btTps = buttons(mm.panelShop.transform, "bundle", 4);
		mm.panelShop.gameObject.SetActive(false);

		mm.encyclopedia = Host.obj("encyclopedia", null).transform;
		// This is set before Host.fill(mm), which skips fields that already hold a live object, so
		// fill does not create a second object named btCloseEncyclopedia.
		mm.btCloseEncyclopedia = Host.add<exButton>(mm.encyclopedia, "btClose");
		Host.fill(mm);
		encEnemies(mm.encyclopedia);
		PanelEncContainerHelp help = Host.add<PanelEncContainerHelp>(mm.encyclopedia, "help", 0, -300);
		help.xmlHelp = Host.data("help.xml");
		help.buttons = buttons(help.transform, "item", 6).ToArray();
		autosize(help.txtDescr, 400);
		// The encyclopedia is deactivated only after everything under it is built, and its
		// children start hidden with it.
		mm.encyclopedia.gameObject.SetActive(false);

		mm.map = map(mm);
	}

	static PanelAchievements achievements()
	{
		PanelAchievements p = Host.add<PanelAchievements>(null, "panelAchievements", 3000, 0);
		p.xml = Host.data("achievements.xml");
		p.btPages = buttons(p.transform, "page", 6);
		p.slideLimitYTop.localPosition = new Vector3(0, 200, 0);
		p.slideLimitYBottom.localPosition = new Vector3(0, -200, 0);
		for (int i = 1; i <= Achivements.TOTAL_ACHIEVEMENTS; i++)
		{
			// Four achievements go in each column, 1000 apart: ach1 is at (0, 150), ach4 at (0,
			// -150) and ach5 at (1000, 150). ach24 lands in the sixth column at x 5000, one column
			// per page button.
			Transform bt = Host.add<exButton>(p.buttons, "ach" + i, ((i - 1) / 4) * 1000, 150 - ((i - 1) % 4) * 100).transform;
			Host.add<exSprite>(bt, "icon");
			Host.add<exSpriteFont>(bt, "txtName");
			autosize(Host.add<exSpriteFont>(bt, "txtDescription"), 300);
		}
		return p;
	}

	static void encEnemies(Transform parent)
	{
		PanelEncContainerEnemies e = Host.add<PanelEncContainerEnemies>(parent, "enemies");
		e.gameObject.AddComponent<exClipping>();
		e.atlasLocked = new exAtlas("empty poster");
		List<MouseInteractive> bts = new List<MouseInteractive>();
		for (int i = 0; i < enemies.Length; i++)
			bts.Add(Host.add<MouseInteractive>(e.transform, enemies[i], i * 205, 0));
		e.buttons = bts.ToArray();
		autosize(e.txtDescr, 400);
	}

	static Map map(MainMenu mm)
	{
		GameObject go = Host.obj("Map", null);
		// The map object starts inactive and stays hidden until something turns it on.
		go.SetActive(false);
		Map m = go.AddComponent<Map>();
		m.mainMenu = mm;
		m.levelButtons = buttons(go.transform, "level", Utilites.TOTAL_LEVELS_ALL);
		m.challengeButtons = buttons(go.transform, "challenge", Utilites.TOTAL_LEVELS_CHALLENGE);
		// Every level and challenge button gets a stars child, and the atlas holds stars0 to
		// stars3.
		foreach (exButton bt in m.levelButtons.Concat(m.challengeButtons))
			Host.add<exSprite>(bt.transform, "stars");

		m.panelRanks = Host.add<PanelRanks>(null, "panelRanks", 0, 900);
		m.panelRanks.xml = Host.data("ranks.xml");
		m.panelRanksCurrent = Host.add<PanelRanksCurrent>(null, "panelRanksCurrent", -1300, 300);
		m.panelRanksCurrent.bgName.gameObject.AddComponent<MouseInteractive>();
		m.panelRanksCurrent.mcCurrentRank.gameObject.AddComponent<MouseInteractive>();
		m.panelRanksCurrent.panelStatistic = Host.add<PanelStatistic>(null, "panelStatistic", 0, 900);
		// These three clips each get the frames rank1 to rank8, the same eight names Host.common
		// adds to the atlas.
		foreach (MovieClip mc in new MovieClip[] { m.panelRanks.spImg, m.panelRanksCurrent.mcCurrentRank, m.panelRanksCurrent.panelStatistic.card })
			for (int i = 1; i <= 8; i++)
				mc.frames.Add("rank" + i);

		m.panelUpgrade = Host.add<PanelUpgrade>(null, "panelUpgrade", 0, 900);
		m.panelUpgrade.btTabs = new List<exButton>();
		// These are the five upgrade tabs, in the order of the prefixes whose upgrade icons
		// Host.common adds.
		foreach (string tab in new string[] { "b", "m", "h", "s", "l" })
			m.panelUpgrade.btTabs.Add(Host.add<exButton>(m.panelUpgrade.transform, "tab_" + tab));

		m.panelBriefing = Host.add<PanelBriefing>(null, "panelBriefing", 0, 900);
		Host.add<ParticleSystem>(m.panelBriefing.starAch.transform, "part_ach");
		exSprite card = Host.add<exSprite>(m.panelBriefing.transform, "card");
		Host.add<exSpriteFont>(card.transform, "txt").gameObject.AddComponent<exSpriteFontAutoSize>();
		m.panelBriefing.ints.Add(card.gameObject);
		autosize(m.panelBriefing.txtLord, 500);
		m.panelBriefing.txtReconnaissance.text = "Reconnaissance is not complete";
		m.panelRanks.textAddStorey.text = "+1 storey for your tower";
		m.panelChallenge = Host.add<PanelChallenge>(null, "panelChallenge", 0, 900);
		m.panelChallenge.txtRewardTowerPoints.transform.parent = m.panelChallenge.rewardContainer.transform;
		m.panelChallenge.txtRewardEtherium.transform.parent = m.panelChallenge.rewardContainer.transform;
		for (int i = 0; i < Utilites.TOTAL_LEVELS_ALL; i++)
		{
			m.panelBriefing.levelsText[i] = Host.data("levels/level" + (i + 1) + ".xml");
			m.panelChallenge.levelsChallengeText[i] = Host.data("challenges/challenge" + (i + 1) + ".xml");
		}
		// This runs last, so only the map fields not set above are created.
		Host.fill(m);
		return m;
	}

	static List<exButton> buttons(Transform parent, string name, int count)
	{
		List<exButton> list = new List<exButton>();
		// Names run from name1 to name plus count, 100 apart starting at x = 100, so buttons(t,
		// "page", 6) gives page1 at 100 through page6 at 600.
		for (int i = 1; i <= count; i++)
			list.Add(Host.add<exButton>(parent, name + i, i * 100, 0));
		return list;
	}

	static void autosize(exSpriteFont f, float width)
	{
		f.gameObject.AddComponent<exSpriteFontAutoSize>().width = width;
	}
}
