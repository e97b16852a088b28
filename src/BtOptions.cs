using System.Collections;
using UnityEngine;

/// <summary>
/// The options gear. spinClose turns it one full turn back when the options panel closes.
/// </summary>
public class BtOptions : MonoBehaviour
{
	private float spinTime = 0.7f;
	
	public void spinClose ()
	{
		StartCoroutine(spinCourutine());
	}
	
	/// <summary>
	/// Turns from 360 degrees down to 0 over spinTime (a tween of the z angle; the rotation itself
	/// is a Quaternion, so the angle is stepped here).
	/// </summary>
	IEnumerator spinCourutine ()
	{
		float t = 0;
		while (t < spinTime)
		{
			transform.rotation = Quaternion.Euler(0, 0, 360 * (1 - t / spinTime));
			yield return null;
			t += Time.deltaTime;
		}
		transform.rotation = Quaternion.identity;
	}
}
