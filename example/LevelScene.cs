// The host's part: the level scene ("fon1".."fon5") as the editor would have laid it out.
using UnityEngine;

public static class LevelScene
{
	public static void build()
	{
		// This must come first: it creates Host.atlas, and every Host.add below looks its names up
		// there for sprites and buttons.
		Host.common();

		GameObject root = new GameObject("Level");
		root.AddComponent<Camera>();
		Level level = root.AddComponent<Level>();
		level.levelManager = root.AddComponent<LevelManager>();
		level.levelsText = new TextAsset[Utilites.TOTAL_LEVELS_ALL];
		level.levelsChallengeText = new TextAsset[Utilites.TOTAL_LEVELS_CHALLENGE];
		for (int i = 0; i < Utilites.TOTAL_LEVELS_ALL; i++)
		{
			// Level i+1 reads levels/level{i+1}.xml, so i = 0 gives level1.xml. Host.data climbs
			// up from the program folder to the first one that holds a data directory.
			level.levelsText[i] = Host.data("levels/level" + (i + 1) + ".xml");
			level.levelsChallengeText[i] = Host.data("challenges/challenge" + (i + 1) + ".xml");
		}
		for (int row = 1; row <= 5; row++)
			for (int col = 1; col <= 2; col++)
				for (int side = -1; side <= 1; side += 2)
				{
					// The twenty cells are numbered in loop order. Row 1 col 1 left is cell1 at
					// (-25, 25), its right twin is cell2 at (25, 25), and col 2 follows at x ∓40.
					// BottomMenu builds in the first free cell of this list whose row fits the
					// storeys, so this order decides which cell fills first.
					Cell cell = Host.add<Cell>(root.transform, "cell" + (level.cells.Count + 1), side * (10 + 15 * col), 25 * row);
					cell.row = row;
					cell.col = col;
					cell.side = side;
					level.cells.Add(cell);
				}

		level.bottomMenu = Host.add<BottomMenu>(null, "bottomMenu", 0, -250);
		level.bottomMenuUpgr = Host.add<BottomMenuUpgr>(null, "bottomMenuUpgr", 0, -250);

		level.panelNewCannon = Host.add<PanelNewCannon>(null, "panelNewCannon", 0, 900);
		level.panelNewCannon.xmlInfo = Host.data("cannons.xml");
		clips(level.panelNewCannon.gameObject);

		level.panelNewEnemy = Host.add<PanelNewEnemy>(null, "panelNewEnemy", 0, 900);
		level.panelNewEnemy.cardAtlas1 = new exAtlas("unit", "unit2");
		level.panelNewEnemy.cardAtlas2 = new exAtlas("parashut", "armored_bug");
		level.panelNewEnemy.cardAtlas3 = new exAtlas("walker1", "walker2");
		level.panelNewEnemy.card.AddComponent<exSprite>();
		clips(level.panelNewEnemy.gameObject);

		level.panelShopGame = Host.add<PanelShopGame>(null, "panelShopGame", 0, 800);
		level.panelShopGame.gameObject.SetActive(false);
		level.panelVictory = Host.add<PanelVictory>(null, "panelVictory", 0, 800);
		level.panelVictory.iconEtherium.transform.parent = level.panelVictory.txtEtherium.transform;
		level.panelVictory.txtEtheriumText.transform.parent = level.panelVictory.txtEtherium.transform;

		level.panelInfo = Host.add<PanelInfo>(null, "panelInfo");
		// The panel's AlphaController fades everything under it, which is why txtName and btOk are
		// moved under panel next.
		level.panelInfo.panel.gameObject.AddComponent<AlphaController>();
		level.panelInfo.txtName.transform.parent = level.panelInfo.panel.transform;
		level.panelInfo.btOk.transform.parent = level.panelInfo.panel.transform;
		level.panelInfo.bg.color = new Color(0, 0, 0, 0.6f);
		// This runs last because fill skips the fields set above and creates only the ones still
		// empty.
		Host.fill(level);
	}

	/// <summary>
	/// The card animations: the hide clip's end calls hideComplete.
	/// </summary>
	static void clips(GameObject go)
	{
		Animation a = go.AddComponent<Animation>();
		a.addClip("anim new enemy show", 0.5f, null);
		a.addClip("anim new enemy hide", 0.5f, "hideComplete");
	}
}
