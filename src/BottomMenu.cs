using System;
using UnityEngine;

/// <summary>
/// The build menu: a button per turret type. Pressing one shows that type's stats; a click builds
/// it into the cell chosen with a click (else the next free one of the tower's storeys) for its
/// price. Refused with the info popup when money is short, and in a challenge when the type is not
/// allowed or maxCannons turrets stand.
/// </summary>
public class BottomMenu : MonoBehaviour {

	public exButton btMachineGun;
	public exButton btHeavyGun;
	public exButton btSaws;
	public exButton btLightning;
	public UnitInfoPanel unitInfoPanel;
	// the free cell that a click chose for the next build
	public Cell chosenCell;
	
	private Level level;
	
	/// <summary>
	/// Called by Level.Start.
	/// </summary>
	public void initialize(Level level) {
		this.level = level;
		foreach (exButton bt in new exButton[] { btMachineGun, btHeavyGun, btSaws, btLightning }) {
			bt.onMouseDown += showInfo;
			bt.onClick += build;
		}
	}
	
	public void hideAll() {
		gameObject.SetActive(false);
	}
	
	// 1 machine gun, 2 heavy cannon, 3 saw launcher, 4 lightning coil
	int getType(exButton bt) {
		return bt == btMachineGun ? 1 : (bt == btHeavyGun ? 2 : (bt == btSaws ? 3 : 4));
	}
	
	void showInfo(object sender, EventArgs e) {
		CannonInfo.writeCannonInfo(getType(sender as exButton), 0, unitInfoPanel, false);
	}
	
	void build(object sender, EventArgs e) {
		int type = getType(sender as exButton);
		int price = type == 1 ? CannonMachineGun.price : (type == 2 ? CannonHeavyGun.price : (type == 3 ? CannonSawGun.price : CannonElectroGun.price));
		bool allowed = type == 1 ? LevelChallengeSettings.machinegun : (type == 2 ? LevelChallengeSettings.heavygun : (type == 3 ? LevelChallengeSettings.saws : LevelChallengeSettings.lightning));
		Cell cell = chosenCell ?? level.cells.Find(c => !c.cannon && c.row <= level.storeys);
		int built = level.cells.FindAll(c => c.cannon).Count;
		
		if (Level.isChallenge && !allowed) {
			showInfo("Not allowed in this challenge");
		} else if (cell == null || (Level.isChallenge && built >= LevelChallengeSettings.maxCannons)) {
			showInfo("Turrets limit reached");
		} else if (level.money < price) {
			showInfo("Not enough money");
		} else {
			GameObject go = new GameObject("cannon");
			go.transform.parent = cell.transform;
			go.transform.localPosition = Vector3.zero;
			GameObject twr = new GameObject("twr");
			twr.transform.parent = go.transform;
			twr.transform.localPosition = Vector3.zero;
			twr.AddComponent<exSprite>();
			twr.AddComponent<MovieClip>();
			
			Cannon cannon;
			if (type == 1)
				cannon = go.AddComponent<CannonMachineGun>();
			else if (type == 2)
				cannon = go.AddComponent<CannonHeavyGun>();
			else if (type == 3)
				cannon = go.AddComponent<CannonSawGun>();
			else
				cannon = go.AddComponent<CannonElectroGun>();
			cannon.initializeData();
			cannon.initialize(level);
			cell.cannon = cannon;
			chosenCell = null;
			
			level.money -= price;
			level.updateGUI();
		}
	}
	
	void showInfo(string text) {
		level.panelInfo.txtName.text = text;
		level.panelInfo.show();
	}
}
