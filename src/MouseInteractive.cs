using System;
using UnityEngine;

/// <summary>
/// Turns Unity's mouse messages into events. Nothing is raised while the component is disabled,
/// which is how panels block a button.
/// </summary>
public class MouseInteractive : MonoBehaviour
{
	public event EventHandler onClick;
	public event EventHandler onMouseDown;
	public event EventHandler onMouseUp;
	public event EventHandler onMouseOut;
	
	protected virtual void OnMouseUpAsButton ()
	{
		if (enabled && onClick != null)
			onClick(this, EventArgs.Empty);
	}
	
	protected virtual void OnMouseDown ()
	{
		if (enabled && onMouseDown != null)
			onMouseDown(this, EventArgs.Empty);
	}
	
	protected virtual void OnMouseUp ()
	{
		if (enabled && onMouseUp != null)
			onMouseUp(this, EventArgs.Empty);
	}
	
	protected virtual void OnMouseExit ()
	{
		if (enabled && onMouseOut != null)
			onMouseOut(this, EventArgs.Empty);
	}
}
