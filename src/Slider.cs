using UnityEngine;

/// <summary>
/// A horizontal slider: val runs from 0 to 1 while the thumb moves from minX to maxX (local x).
/// Dragging sets val from the pointer.
/// </summary>
public class Slider : MonoBehaviour
{
	public Transform thumb;
	public float minX = -100;
	public float maxX = 100;
	
	private float _val;
	
	public float val
	{
		get { return _val; }
		set
		{
			_val = Mathf.Clamp(value, 0, 1);
			Utilites.setLocalPosX(thumb, minX + (maxX - minX) * _val);
		}
	}
	
	void OnMouseDrag ()
	{
		float x = MousePos.pos.x - transform.position.x;
		val = (x - minX) / (maxX - minX);
	}
}
