using System;
using UnityEngine;

/// <summary>
/// The upgrade menu of the selected turret (hidden until a turret is selected). btUpgrade1 moves
/// it to its next level (0→1, 1→2, 2→4, 3→5), btUpgrade2 to the second branch (1→3), for that
/// level's row price. In a challenge a turret may be upgraded LevelChallengeSettings.globalUpgrades
/// times ("Upgrades level").
/// </summary>
public class BottomMenuUpgr : MonoBehaviour {

	public exButton btUpgrade1;
	public exButton btUpgrade2;
	public UnitInfoPanel unitInfoPanel;
	
	private Level level;
	private Cannon cannon;
	
	// the next upgradeInd through btUpgrade1, -1 at the top level
	private static int[] nextInd = { 1, 2, 4, 5, -1, -1 };
	// the turret level (1..4) of an upgradeInd
	private static int[] levelOfInd = { 1, 2, 3, 3, 4, 4 };
	
	/// <summary>
	/// Called by Level.Start.
	/// </summary>
	public void initialize(Level level) {
		this.level = level;
		btUpgrade1.onClick += upgrade1;
		btUpgrade2.onClick += upgrade2;
		gameObject.SetActive(false);
	}
	
	public void select(Cannon c) {
		cannon = c;
		gameObject.SetActive(true);
		CannonInfo.writeCannonInfo(c.type, c.upgradeInd, unitInfoPanel, false);
		btUpgrade1.gameObject.SetActive(nextInd[c.upgradeInd] != -1);
		btUpgrade2.gameObject.SetActive(c.upgradeInd == 1);
	}
	
	public void hideAll() {
		gameObject.SetActive(false);
	}
	
	void upgrade1(object sender, EventArgs e) {
		upgrade(nextInd[cannon.upgradeInd]);
	}
	
	void upgrade2(object sender, EventArgs e) {
		upgrade(3);
	}
	
	void upgrade(int ind) {
		int price = (int)cannon.getUpgradeParams(ind)[1];
		if (Level.isChallenge && levelOfInd[ind] - 1 > LevelChallengeSettings.globalUpgrades) {
			showInfo("Not allowed in this challenge");
		} else if (level.money < price) {
			showInfo("Not enough money");
		} else {
			level.money -= price;
			cannon.totalMoney += price;
			cannon.setUpgradeInd(ind);
			level.updateGUI();
			select(cannon);
		}
	}
	
	void showInfo(string text) {
		level.panelInfo.txtName.text = text;
		level.panelInfo.show();
	}
}
