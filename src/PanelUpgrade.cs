using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Tower-points shop for the Upgrades tables. One tab per table ("b" tower, "m" machine gun, "h"
/// heavy gun, "s" saws, "l" lightning), previous/next through the table's keys in order, and buy.
/// Bought keys are kept in the save's list of that table.
/// </summary>
public class PanelUpgrade : MonoBehaviour
{
	public List<exButton>		btTabs;		// b, m, h, s, l
	public exButton				btPrev;
	public exButton				btNext;
	public exButton				btBuy;
	public exButton				btClose;

	public exSpriteFont			txtTitle;
	public exSpriteFont			txtDescription;
	public exSpriteFont			txtEffect;
	public exSpriteFont			txtPrice;
	public exSpriteFont			txtPoints;
	public exSpriteFont			txtState;
	public exSprite				icon;

	MainMenu					mainMenu;

	static readonly string[]	prefs = { "b", "m", "h", "s", "l" };
	string						curPref = "b";
	int							curIndex = 0;

	void Start ()
	{
		for (int i = 0; i < btTabs.Count; i++)
			btTabs[i].onClick += HandleBtTabonClick;

		btPrev.onClick += HandleBtPrevonClick;
		btNext.onClick += HandleBtNextonClick;
		btBuy.onClick += HandleBtBuyonClick;
		btClose.onClick += hide;
	}

	public void show (MainMenu mm)
	{
		mainMenu = mm;
		mainMenu.state = MainMenuState.ANIMATION;

		SoundManager.playWindow();

		updateCurItem();
		updateGUI();

		// Drops in from above like the other map panels.
		Utilites.setPosX(transform, 0);
		Utilites.setLocalPosY(transform, 900);

		mainMenu.backBgForPanels.showShadow();

		Vector3 pos = new Vector3(0, 0, transform.position.z);
		HOTween.To(transform, 0.7f, new TweenParms().Prop("position", pos).Ease(EaseType.EaseOutBack).OnComplete(onShow));
	}

	void onShow ()
	{
		mainMenu.backBgForPanels.mouseInteractive.onClick += hide;
	}

	public void hide (object sender, EventArgs e)
	{
		mainMenu.backBgForPanels.hideShadow(0);

		Vector3 pos = new Vector3(0, 900, transform.position.z);
		HOTween.To(transform, 0.7f, new TweenParms().Prop("position", pos).OnComplete(setMainMenuStates));

		mainMenu.backBgForPanels.mouseInteractive.onClick -= hide;
	}

	void setMainMenuStates ()
	{
		mainMenu.state = MainMenuState.MAP;
	}

	void HandleBtTabonClick (object sender, EventArgs e)
	{
		curPref = prefs[btTabs.IndexOf(sender as exButton)];
		curIndex = 0;
		updateCurItem();
	}

	void HandleBtPrevonClick (object sender, EventArgs e)
	{
		if (curIndex > 0)
			curIndex--;
		updateCurItem();
	}

	void HandleBtNextonClick (object sender, EventArgs e)
	{
		if (curIndex < Upgrades.getUpgrByPref(curPref).Count - 1)
			curIndex++;
		updateCurItem();
	}

	string curKey ()
	{
		return new List<string>(Upgrades.getUpgrByPref(curPref).Keys)[curIndex];
	}

	List<string> getBoughtList (string pref)
	{
		if (pref == "m")
			return Saves.curSaves.upgrMachineGunIndex;
		else if (pref == "h")
			return Saves.curSaves.upgrHeavyGunIndex;
		else if (pref == "s")
			return Saves.curSaves.upgrSawsIndex;
		else if (pref == "l")
			return Saves.curSaves.upgrLightningIndex;
		return Saves.curSaves.upgrTowerIndex;
	}

	/// <summary>
	/// The parent of "3-1-2" is "3-1"; a key without "-" or whose parent is not in the table has
	/// no parent to wait for.
	/// </summary>
	bool isParentBought (string key)
	{
		int ind = key.LastIndexOf('-');
		if (ind < 0)
			return true;

		string parent = key.Substring(0, ind);
		return !Upgrades.getUpgrByPref(curPref).ContainsKey(parent) || getBoughtList(curPref).Contains(parent);
	}

	/// <summary>
	/// Total tower points less the prices of every key bought in the five tables.
	/// </summary>
	int pointsLeft ()
	{
		int spent = 0;
		for (int i = 0; i < prefs.Length; i++)
		{
			List<string> bought = getBoughtList(prefs[i]);
			for (int j = 0; j < bought.Count; j++)
				spent += Upgrades.getUpgrade(prefs[i], bought[j]).price;
		}
		return Saves.curSaves.totalTowerPoints() - spent;
	}

	public void updateCurItem ()
	{
		string key = curKey();
		Upgrade upgr = Upgrades.getUpgrade(curPref, key);

		txtTitle.text = upgr.title;
		txtDescription.text = upgr.description;
		txtEffect.text = upgr.effect;
		txtPrice.text = upgr.price.ToString();
		icon.SetSprite(icon.atlas, icon.atlas.GetIndexByName(upgr.icon));

		if (getBoughtList(curPref).Contains(key))
			txtState.text = "Bought";
		else if (!isParentBought(key))
			txtState.text = "Locked";
		else
			txtState.text = string.Empty;
	}

	public void updateGUI ()
	{
		txtPoints.text = pointsLeft().ToString();
	}

	void HandleBtBuyonClick (object sender, EventArgs e)
	{
		string key = curKey();
		Upgrade upgr = Upgrades.getUpgrade(curPref, key);
		List<string> bought = getBoughtList(curPref);

		if (bought.Contains(key))
		{
			txtState.text = "Bought";
		}
		else if (!isParentBought(key))
		{
			txtState.text = "Locked";
		}
		else if (pointsLeft() < upgr.price)
		{
			txtState.text = "Not enough points";
		}
		else
		{
			bought.Add(key);
			Saves.save();
			updateCurItem();
			updateGUI();
		}
	}
}
