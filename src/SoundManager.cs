using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Plays the game's sounds on audioSrcSounds and the music on audioSrcMusic. The static calls do
/// nothing while no SoundManager is in the scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	
	public AudioSource audioSrcMusic;
	public AudioSource audioSrcSounds;
	
	public AudioClip soundWindow;
	public AudioClip soundWindow4;
	public AudioClip soundClick;
	public AudioClip soundWin;
	// Lightning coil: chain lightning (upgrade rows 0, 1, 2, 4) and ball lightning (3, 5).
	public AudioClip soundElectrogun1;
	public AudioClip soundElectrogun2;
	// Heavy cannon: smoothbore (0, 1), long barrel (2, 4) and mortar (3, 5).
	public AudioClip soundHeavygun1;
	public AudioClip soundHeavygun2;
	public AudioClip soundHeavygun3;
	
	void Start ()
	{
		instance = this;
		
		// The volumes chosen in the options apply from the start.
		if (Saves.curSaves == null)
			Saves.load();
		audioSrcMusic.volume = Saves.curSaves.musicVol;
		audioSrcSounds.volume = Saves.curSaves.soundVol;
	}
	
	static void play (AudioClip clip)
	{
		instance.audioSrcSounds.PlayOneShot(clip);
	}
	
	public static void playWindow ()
	{
		if (instance != null)
			play(instance.soundWindow);
	}
	
	public static void playWindow4 ()
	{
		if (instance != null)
			play(instance.soundWindow4);
	}
	
	public static void playClick ()
	{
		if (instance != null)
			play(instance.soundClick);
	}
	
	public static void playWin ()
	{
		if (instance != null)
			play(instance.soundWin);
	}
	
	/// <summary>
	/// upgradeInd is the turret's row: 0, 1, then 2/4 for the first branch and 3/5 for the second.
	/// </summary>
	public static void playElectrogun (int upgradeInd)
	{
		if (instance != null)
			play(upgradeInd == 3 || upgradeInd == 5 ? instance.soundElectrogun2 : instance.soundElectrogun1);
	}
	
	public static void playHeavygun (int upgradeInd)
	{
		if (instance != null)
		{
			if (upgradeInd < 2)
				play(instance.soundHeavygun1);
			else if (upgradeInd == 2 || upgradeInd == 4)
				play(instance.soundHeavygun2);
			else
				play(instance.soundHeavygun3);
		}
	}
	
	/// <summary>
	/// Fades the music out, e.g. while the victory panel comes in.
	/// </summary>
	public static void muteSmooth ()
	{
		if (instance != null)
			HOTween.To(instance.audioSrcMusic, 0.5f, new TweenParms().Prop("volume", 0f));
	}
	
	/// <summary>
	/// Fades the music back to the volume in the save.
	/// </summary>
	public static void restoreSmooth ()
	{
		if (instance != null)
			HOTween.To(instance.audioSrcMusic, 1.5f, new TweenParms().Prop("volume", Saves.curSaves.musicVol));
	}
}
