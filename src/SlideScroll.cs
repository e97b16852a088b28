using System;
using UnityEngine;

/// <summary>
/// A strip of buttons (this object and what it holds) that a horizontal touch drag scrolls between
/// minX and maxX. Subclasses say what a click on a button does.
/// </summary>
public class SlideScroll : MonoBehaviour
{
	public MouseInteractive[] buttons;
	public float minX;
	public float maxX;
	
	protected virtual void Start ()
	{
		initialize();
	}
	
	/// <summary>
	/// The strip's starting x is its right limit: it scrolls left from there.
	/// </summary>
	public virtual void initialize ()
	{
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].onClick += HandleButtononClick;
		
		maxX = transform.localPosition.x;
	}
	
	void HandleButtononClick (object sender, EventArgs e)
	{
		onClick((sender as MouseInteractive).gameObject);
	}
	
	protected virtual void Update ()
	{
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved)
		{
			float x = transform.localPosition.x + Input.touches[0].deltaPosition.x;
			Utilites.setLocalPosX(transform, Mathf.Clamp(x, minX, maxX));
		}
	}
	
	protected virtual void onClick (GameObject go)
	{
	}
}
