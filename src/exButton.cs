using UnityEngine;

/// <summary>
/// A MouseInteractive whose exSprite shows overTexture while pressed and normalTexture otherwise.
/// </summary>
public class exButton : MouseInteractive
{
	public string overTexture;
	
	private string _normalTexture;
	private bool pressed;
	
	/// <summary>
	/// Setting it shows the new texture at once unless the button is held down, because
	/// PanelAchievements swaps the page buttons' textures (and disables the current one) without
	/// any other refresh.
	/// </summary>
	public string normalTexture
	{
		get { return _normalTexture; }
		set
		{
			_normalTexture = value;
			if (!pressed)
				showTexture(_normalTexture);
		}
	}
	
	public void initialize ()
	{
		pressed = false;
		showTexture(normalTexture);
	}
	
	protected override void OnMouseDown ()
	{
		if (enabled)
		{
			pressed = true;
			showTexture(overTexture);
		}
		base.OnMouseDown();
	}
	
	protected override void OnMouseUp ()
	{
		if (enabled)
			release();
		base.OnMouseUp();
	}
	
	protected override void OnMouseExit ()
	{
		if (enabled)
			release();
		base.OnMouseExit();
	}
	
	void release ()
	{
		pressed = false;
		showTexture(normalTexture);
	}
	
	void showTexture (string textureName)
	{
		exSprite sp = GetComponent<exSprite>();
		sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(textureName));
	}
}
