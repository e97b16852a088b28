using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level map: one button per campaign level and per challenge, each showing its stars through a
/// child exSprite named "stars" (sprites stars0 to stars3). The map object starts inactive and the
/// menu's Play button activates it.
/// </summary>
public class Map : MonoBehaviour
{
	public MainMenu				mainMenu;
	public exSpriteFont			txtStoreysCount;

	public PanelRanks			panelRanks;
	public PanelRanksCurrent	panelRanksCurrent;
	public PanelUpgrade			panelUpgrade;
	public PanelBriefing		panelBriefing;
	public PanelChallenge		panelChallenge;

	public List<exButton>		levelButtons = new List<exButton>();
	public List<exButton>		challengeButtons = new List<exButton>();
	public exButton				btUpgrade;

	public bool					isAnimation;

	void Start ()
	{
		panelRanks.initialize(this);
		panelRanksCurrent.show(mainMenu);
		if (panelRanks.isShow)
			panelRanks.show();

		for (int i = 0; i < levelButtons.Count; i++)
		{
			levelButtons[i].onClick += HandleLevelonClick;
			setStars(levelButtons[i], Saves.curSaves.stars[i]);
		}
		for (int i = 0; i < challengeButtons.Count; i++)
		{
			challengeButtons[i].onClick += HandleChallengeonClick;
			setStars(challengeButtons[i], Saves.curSaves.starsChallenge[i]);
		}

		btUpgrade.onClick += HandleBtUpgradeonClick;

		if (Saves.curSaves.aniCompleteLevelShow)
			StartCoroutine(aniCompleteLevel());
	}

	void setStars (exButton bt, int count)
	{
		exSprite sp = bt.transform.Find("stars").GetComponent<exSprite>();
		sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName("stars" + count));
	}

	/// <summary>
	/// The level just completed first shows the stars it had before, then the new count.
	/// </summary>
	IEnumerator aniCompleteLevel ()
	{
		isAnimation = true;

		int ind = Saves.curSaves.aniCompleteLevelIndex;
		exButton bt;
		int stars;
		if (Saves.curSaves.aniCompleteLevelIsChallenge)
		{
			bt = challengeButtons[ind];
			stars = Saves.curSaves.starsChallenge[ind];
		}
		else
		{
			bt = levelButtons[ind];
			stars = Saves.curSaves.stars[ind];
		}

		setStars(bt, Saves.curSaves.aniCompleteLevelPrevStars);
		yield return new WaitForSeconds(1.0f);
		setStars(bt, stars);

		isAnimation = false;
		Saves.curSaves.aniCompleteLevelShow = false;
		Saves.save();
	}

	void HandleLevelonClick (object sender, EventArgs e)
	{
		if (mainMenu.state == MainMenuState.MAP)
		{
			int i = levelButtons.IndexOf(sender as exButton);
			Level.levelIndex = i;
			Level.isChallenge = false;
			panelBriefing.show(i + 1, mainMenu);
		}
	}

	void HandleChallengeonClick (object sender, EventArgs e)
	{
		if (mainMenu.state == MainMenuState.MAP)
		{
			int i = challengeButtons.IndexOf(sender as exButton);
			Level.levelIndex = i;
			Level.isChallenge = true;
			panelChallenge.show(i + 1, mainMenu, true);
		}
	}

	void HandleBtUpgradeonClick (object sender, EventArgs e)
	{
		if (mainMenu.state == MainMenuState.MAP)
			panelUpgrade.show(mainMenu);
	}

	/// <summary>
	/// Called when the rank badge has slid in (after a rank panel closes); opens the upgrades when
	/// the finished level asked for them.
	/// </summary>
	public void onRankPanelHide ()
	{
		if (Utilites.showUpgradeMenu)
		{
			Utilites.showUpgradeMenu = false;
			panelUpgrade.show(mainMenu);
		}
	}
}
