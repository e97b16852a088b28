/*
 * Runs the current-rank strip at the map's left edge. The name background and the rank clip both
 * act as a button that opens the statistics panel, with the text color changing on press and going
 * back on release or mouse-out. show slides the strip in after half a second, holding the menu in
 * ANIMATION until onShow sets MAP and tells the map. hide slides it off to x -1300 and runs a
 * caller-supplied callback when done.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class PanelRanksCurrent : MonoBehaviour
{
	public exSpriteFont txtRank;
	public MovieClip mcCurrentRank;
	public Transform bgName;
	
	private MainMenu mainMenu;
	
	public PanelStatistic panelStatistic;
	private Action onHideFunc;
	
	void Start()
	{
		bgName.GetComponent<MouseInteractive>().onClick += HandleonClick;
		mcCurrentRank.GetComponent<MouseInteractive>().onClick += HandleonClick;
		
		bgName.GetComponent<MouseInteractive>().onMouseDown += HandleonMouseDown;
		mcCurrentRank.GetComponent<MouseInteractive>().onMouseDown += HandleonMouseDown;

		bgName.GetComponent<MouseInteractive>().onMouseOut += HandleonMouseOut;
		mcCurrentRank.GetComponent<MouseInteractive>().onMouseOut += HandleonMouseOut;

		bgName.GetComponent<MouseInteractive>().onMouseUp += HandleonMouseOut;
		mcCurrentRank.GetComponent<MouseInteractive>().onMouseUp += HandleonMouseOut;
	}

	public void disableButton()
	{
		bgName.GetComponent<MouseInteractive>().enabled = false;
		mcCurrentRank.GetComponent<MouseInteractive>().enabled = false;
	}
	
	public void enableButton()
	{
		bgName.GetComponent<MouseInteractive>().enabled = true;
		mcCurrentRank.GetComponent<MouseInteractive>().enabled = true;
	}
	
	void HandleonMouseOut (object sender, System.EventArgs e)
	{
		Utilites.setColor(txtRank, new Color(0.9843137f, 0.8509804f, 0.29803923f));
	}
	
	void HandleonMouseDown (object sender, System.EventArgs e)
	{
		Utilites.setColor(txtRank, new Color(1f, 0.69411767f, 0f));
	}
	
	void HandleonClick (object sender, System.EventArgs e)
	{
		// Clicks are ignored while the map is animating.
		if (mainMenu != null &&
		    mainMenu.map.isAnimation)
			return;
		
		panelStatistic.show(mainMenu);
		
		SoundManager.playClick();
	}
	
	public void show(MainMenu mainMenu)
	{
		// Nothing is shown when the save has no rank yet.
		if (Saves.curSaves.getRangIndex() == -1)
			return;
		
		this.mainMenu = mainMenu;
		this.mainMenu.state = MainMenuState.ANIMATION;
		
		// The mesh is rebuilt so that boundingRect below measures the current rank name.
		txtRank.ForceUpdateMesh(txtRank.meshFilter.mesh);
		
		Vector3 p = transform.localPosition;
		// Rounded so the strip lands on a whole-unit x.
		p.x = Mathf.Round(mainMenu.leftBound.x);
		HOTween.To(transform, 0.5f,
			new TweenParms().Prop("localPosition", p).Delay(0.5f).OnComplete(onShow));
		
		// Short names are centred on a background clamped at -24. For example, width 120 gives
		// deltaW -60, text x = round(170 + 18) = 188 and background -24. Width 250 puts the text
		// at 170 and the background at 70.
		float deltaW = txtRank.boundingRect.width - 180;
		if (deltaW < -24)
		{
			float txtPosX = Mathf.RoundToInt(170 - (deltaW + 24) / 2);
			Utilites.setLocalPosX(txtRank.transform, txtPosX);
			deltaW = -24;
		}
		else
		{
			Utilites.setLocalPosX(txtRank.transform, 170);
		}
			
		Utilites.setLocalPosX(bgName, deltaW);
	}
	
	void onShow ()
	{
		mainMenu.state = MainMenuState.MAP;
		mainMenu.map.onRankPanelHide();
	}
	
	public void hide(Action onc)
	{
		onHideFunc = onc;
		Vector3 p = transform.localPosition;
		p.x = -1300;
		HOTween.To(transform, 0.5f,
			new TweenParms().Prop("localPosition", p).OnComplete(onHideComplete));
		
		// Resets the text color in case the strip is hidden while pressed.
		HandleonMouseOut(null, null);
	}
	
	void onHideComplete ()
	{
		if (mainMenu != null)
			mainMenu.state = MainMenuState.MAP;
		
		// The callback is kept from the last hide call and runs after the menu is set back to MAP.
		if (onHideFunc != null)
			onHideFunc();
	}
}
