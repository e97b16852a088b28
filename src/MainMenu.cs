using System;
using UnityEngine;

/// <summary>
/// Start of the main menu scene: loads the save, prepares the panels and hooks the menu buttons.
/// The camera is the Camera on this object (the inherited camera shortcut).
/// </summary>
public class MainMenu : MonoBehaviour
{
	public MainMenuState		state;
	public Map					map;

	public BackBg				backBg;
	public BackBg				backBgForPanels;
	public Transform			bgPodval;
	public Transform			mainContainerTop;
	public Transform			mainContainerBottom;
	public Transform			btOptions;
	public Vector3				leftBound;

	public PanelOptions			panelOptions;
	public PanelAchievements	panelAchievements;
	public PanelShop			panelShop;
	public Transform			encyclopedia;

	public exButton				btPlay;
	public exButton				btAchievements;
	public exButton				btShop;
	public exButton				btEncyclopedia;
	public exButton				btCloseEncyclopedia;

	void Start ()
	{
		Saves.load();
		Upgrades.initialize();

		state = MainMenuState.MENU;

		panelOptions.initialize(this);
		panelAchievements.initialize(this);

		btPlay.onClick += HandleBtPlayonClick;
		btOptions.GetComponent<MouseInteractive>().onClick += panelOptions.show;
		btAchievements.onClick += HandleBtAchievementsonClick;
		btShop.onClick += HandleBtShoponClick;
		btEncyclopedia.onClick += HandleBtEncyclopediaonClick;
		btCloseEncyclopedia.onClick += HandleBtCloseEncyclopediaonClick;
	}

	/// <summary>
	/// The map object starts inactive; activating it runs Map.Start.
	/// </summary>
	void HandleBtPlayonClick (object sender, EventArgs e)
	{
		if (state == MainMenuState.MENU)
		{
			state = MainMenuState.MAP;
			map.gameObject.SetActive(true);
		}
	}

	void HandleBtAchievementsonClick (object sender, EventArgs e)
	{
		if (state == MainMenuState.MAP)
		{
			panelAchievements.show();
		}
	}

	void HandleBtShoponClick (object sender, EventArgs e)
	{
		panelShop.show(this);
	}

	/// <summary>
	/// The encyclopedia object holds the enemies and help strips; their Start runs on the first
	/// activation.
	/// </summary>
	void HandleBtEncyclopediaonClick (object sender, EventArgs e)
	{
		encyclopedia.gameObject.SetActive(true);
	}

	void HandleBtCloseEncyclopediaonClick (object sender, EventArgs e)
	{
		encyclopedia.gameObject.SetActive(false);
	}
}
