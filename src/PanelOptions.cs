/*
 * Runs the main menu's options panel. initialize wires the buttons, loads the saved music and
 * sound volumes into the sliders and hides both sign-out buttons. show slides the panel in only
 * from the MENU state and sets OPTIONS. A click on the backdrop calls hide, which either closes
 * the About sub-panel or saves and slides the panel away. Update writes the slider values into the
 * save data every frame, and into the audio sources while OPTIONS is active.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Prime31;

public class PanelOptions : MonoBehaviour
{
	/// <summary>
	/// Set to 1 when the About sub-panel opens, so hide closes that sub-panel first and not this
	/// one.
	/// </summary>
	public int state;
	
	public PanelAbout panelAbout;
	public exButton btAbout;
	public exButton btClose;
	public Slider sliderMusic;
	public Slider sliderSound;
	private MainMenu mainMenu;
	
	public MouseInteractive btAchSignOut;
	public MouseInteractive btFbSignOut;
	private bool isLoginFacebook;
	
	public void initialize(MainMenu menu)
	{
		mainMenu = menu;
		
		btAbout.onClick += HandleBtAboutonClick;
		btClose.onClick += hide;
		
		sliderMusic.val = Saves.curSaves.musicVol;
		sliderSound.val = Saves.curSaves.soundVol;
		
		btAchSignOut.gameObject.SetActive(false);
		btFbSignOut.gameObject.SetActive(false);
		
		btAchSignOut.onClick += HandleBtAchSignOutonClick;
		btFbSignOut.onClick += HandleBtFbSignOutonClick;
	}
	
	void sessionOpenedEvent()
	{
		Debug.Log("FB Login success");
		isLoginFacebook = true;
	}
	
	
	void loginFailedEvent(P31Error error)
	{
		Debug.Log("FB Login success");
		isLoginFacebook = false;
	}
	
	void HandleBtFbSignOutonClick (object sender, System.EventArgs e)
	{
		isLoginFacebook = false;
	}
	
	void HandleBtAchSignOutonClick (object sender, System.EventArgs e)
	{
	}
	
	public void show(object sender, System.EventArgs e)
	{
		// Opening from any state but MENU is ignored, so it cannot stack on top of another screen.
		if (mainMenu.state == MainMenuState.MENU)
		{
			SoundManager.playWindow();
			
			mainMenu.state = MainMenuState.OPTIONS;
			
			mainMenu.backBg.showShadow();
			
			Vector3 vec = new Vector3(0, -1, transform.position.z);
			HOTween.To(transform, 0.7f,
                new TweenParms().Prop("position", vec).Ease(EaseType.EaseOutBack));
			
			// The subscription is removed in hide, so repeated show and hide cycles do not add
			// duplicate handlers.
			mainMenu.backBg.mouseInteractive.onClick += hide;
		}
	}
	
	public void hide(object sender, System.EventArgs e)
	{
		if (state == 1)
		{
			panelAbout.hide(sender, e);
		}
		else
		{
			// Update has already copied the slider values into the save data, so this save stores
			// the latest volumes.
			Saves.save();
			
			mainMenu.btOptions.GetComponent<BtOptions>().spinClose();
			
			mainMenu.state = MainMenuState.MENU;
			
			mainMenu.backBg.hideShadow(0.0f);
			
			// Slides the panel to y 800, while show brings it to y -1.
			Vector3 vec = new Vector3(0, 800, transform.position.z);
			HOTween.To(transform, 0.7f,
                new TweenParms().Prop("position", vec));
			
			mainMenu.backBg.mouseInteractive.onClick -= hide;
		}
	}
	
	void HandleBtAboutonClick (object sender, System.EventArgs e)
	{
		// The About panel opens only when Utilites.isDebug is false.
		if (!Utilites.isDebug)
		{
			state = 1;
			panelAbout.show(this);
		}
	}
	
	void Update()
	{
		// Volume changes are heard live only while the options screen is the active menu state.
		if (SoundManager.instance != null && mainMenu != null && mainMenu.state == MainMenuState.OPTIONS)
		{
			if (SoundManager.instance.audioSrcMusic != null)
				SoundManager.instance.audioSrcMusic.volume = sliderMusic.val;
			if (SoundManager.instance.audioSrcSounds != null)
				SoundManager.instance.audioSrcSounds.volume = sliderSound.val;
		}
		// Writing these values happens every frame whatever the menu state, as long as save data
		// exists.
		if (Saves.curSaves != null)
		{
			Saves.curSaves.musicVol = sliderMusic.val;
			Saves.curSaves.soundVol = sliderSound.val;
		}
		
		updayeSignOutButtons();
	}
	
	void updayeSignOutButtons()
	{
		if (!Utilites.isUserUnderAge)
		{
		}
	}
}
