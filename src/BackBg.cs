using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The dark layer behind panels. It fades its exSprite's alpha in and out; mouseInteractive catches
/// the clicks on it (panels hook their hide to it while they are open).
/// </summary>
public class BackBg : MonoBehaviour
{
	public MouseInteractive mouseInteractive;
	
	private float shadowAlpha = 0.7f;
	private float fadeTime = 0.5f;
	
	void Start ()
	{
		// The shadow starts hidden.
		exSprite sp = GetComponent<exSprite>();
		Color c = sp.color;
		c.a = 0;
		sp.color = c;
	}
	
	public void showShadow ()
	{
		fade(shadowAlpha, 0);
	}
	
	/// <summary>
	/// The fade starts after delay seconds, e.g. once a panel has slid away.
	/// </summary>
	public void hideShadow (float delay)
	{
		fade(0, delay);
	}
	
	/// <summary>
	/// Covers the screen completely, so the camera can jump behind it.
	/// </summary>
	public void showShadowSolid ()
	{
		fade(1, 0);
	}
	
	public void hideShadowSolid ()
	{
		fade(0, 0);
	}
	
	void fade (float alpha, float delay)
	{
		exSprite sp = GetComponent<exSprite>();
		Color c = sp.color;
		c.a = alpha;
		HOTween.To(sp, fadeTime, new TweenParms().Prop("color", c).Delay(delay));
	}
}
