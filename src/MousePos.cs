using UnityEngine;

/// <summary>
/// The pointer's position in the scene's units.
/// </summary>
public class MousePos
{
	public static Vector3 pos
	{
		get { return Input.mousePosition; }
	}
}
