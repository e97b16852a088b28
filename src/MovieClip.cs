using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Flash-like clip over the sprites of its exSprite: frames holds their names and frame numbers
/// start at 1. Like a Flash clip it plays (one frame per update, looping) until it is stopped.
/// </summary>
public class MovieClip : MonoBehaviour
{
	public List<string> frames = new List<string>();
	public int currentFrame = 1;
	
	private bool isPlaying = true;
	
	/// <summary>
	/// 1, or -1 when the clip is mirrored; setting a negative value mirrors it.
	/// </summary>
	public float scaleX
	{
		get { return transform.localScale.x < 0 ? -1 : 1; }
		set
		{
			Vector3 s = transform.localScale;
			s.x = value < 0 ? -Mathf.Abs(s.x) : Mathf.Abs(s.x);
			transform.localScale = s;
		}
	}
	
	public void gotoAndStop (int frame)
	{
		stop();
		showFrame(frame);
	}
	
	public void stop ()
	{
		isPlaying = false;
	}
	
	void Update ()
	{
		if (isPlaying && frames.Count > 1)
			showFrame(currentFrame % frames.Count + 1);
	}
	
	void showFrame (int frame)
	{
		currentFrame = frame;
		exSprite sp = GetComponent<exSprite>();
		sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(frames[frame - 1]), true);
	}
}
