/*
 * Each call walks the object's whole subtree again, so sprites and fonts added after the
 * controller still follow it. setAlpha writes the new alpha at once, while show and hide start
 * HOTween tweens lasting time seconds toward alpha 1 or 0. Only the alpha channel changes: red,
 * green and blue are kept, and a font's top and bottom colours get the same alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Sets or fades the alpha of every exSprite and exSpriteFont on this object and under it.
/// </summary>
public class AlphaController : MonoBehaviour
{
	public void setAlpha (float a)
	{
		List<exSprite> sprites = new List<exSprite>();
		List<exSpriteFont> fonts = new List<exSpriteFont>();
		collect(transform, sprites, fonts);
		
		for (int i = 0; i < sprites.Count; i++)
			sprites[i].color = withAlpha(sprites[i].color, a);
		
		for (int i = 0; i < fonts.Count; i++)
		{
			fonts[i].topColor = withAlpha(fonts[i].topColor, a);
			fonts[i].botColor = withAlpha(fonts[i].botColor, a);
		}
	}
	
	public void show (float time)
	{
		fade(1, time);
	}
	
	public void hide (float time)
	{
		fade(0, time);
	}
	
	void fade (float a, float time)
	{
		List<exSprite> sprites = new List<exSprite>();
		List<exSpriteFont> fonts = new List<exSpriteFont>();
		collect(transform, sprites, fonts);
		
		// Each target colour is read when the fade starts, so the tween keeps the colour the
		// sprite has at that moment.
		for (int i = 0; i < sprites.Count; i++)
			HOTween.To(sprites[i], time, new TweenParms().Prop("color", withAlpha(sprites[i].color, a)));
		
		for (int i = 0; i < fonts.Count; i++)
		{
			HOTween.To(fonts[i], time, new TweenParms().Prop("topColor", withAlpha(fonts[i].topColor, a)));
			HOTween.To(fonts[i], time, new TweenParms().Prop("botColor", withAlpha(fonts[i].botColor, a)));
		}
	}
	
	/// <summary>
	/// Walks t and all its descendants.
	/// </summary>
	void collect (Transform t, List<exSprite> sprites, List<exSpriteFont> fonts)
	{
		exSprite sp = t.GetComponent<exSprite>();
		if (sp != null)
			sprites.Add(sp);
		
		exSpriteFont f = t.GetComponent<exSpriteFont>();
		if (f != null)
			fonts.Add(f);
		
		for (int i = 0; i < t.childCount; i++)
			collect(t.GetChild(i), sprites, fonts);
	}
	
	/// <summary>
	/// Color is a struct, so c is a copy and callers must store the returned value.
	/// </summary>
	Color withAlpha (Color c, float a)
	{
		c.a = a;
		return c;
	}
}
