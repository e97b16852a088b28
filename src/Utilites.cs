using System;
using UnityEngine;

/// <summary>
/// Game-wide flags and small helpers for positions and colours.
/// </summary>
public class Utilites
{
	public static bool isPhone = false;
	public static float cameraSize;
	public static bool isDebug = false;
	public static bool isUserUnderAge = false;
	
	/// <summary>
	/// Set by PanelVictory so the map opens the upgrade panel once the menu is back.
	/// </summary>
	public static bool showUpgradeMenu;
	
	public const int TOTAL_LEVELS_ALL = 15;
	public const int TOTAL_LEVELS_CHALLENGE = 15;
	
	public static void setPosX (Transform t, float x)
	{
		Vector3 pos = t.position;
		pos.x = x;
		t.position = pos;
	}
	
	public static void setPosZ (Transform t, float z)
	{
		Vector3 pos = t.position;
		pos.z = z;
		t.position = pos;
	}
	
	public static void setLocalPosX (Transform t, float x)
	{
		Vector3 pos = t.localPosition;
		pos.x = x;
		t.localPosition = pos;
	}
	
	public static void setLocalPosY (Transform t, float y)
	{
		Vector3 pos = t.localPosition;
		pos.y = y;
		t.localPosition = pos;
	}
	
	/// <summary>
	/// Snaps x and y to whole units so sprites land on pixels.
	/// </summary>
	public static void roundPosition (Transform t)
	{
		Vector3 pos = t.position;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		t.position = pos;
	}
	
	public static void setColor (exSpriteFont f, Color c)
	{
		f.topColor = c;
		f.botColor = c;
	}
	
	/// <summary>
	/// "RRGGBB" to a colour, e.g. "FF4200" gives (1, 0.26, 0).
	/// </summary>
	public static Color HexToRGB (string hex)
	{
		float r = Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
		float g = Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
		float b = Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
		return new Color(r, g, b);
	}
	
	/// <summary>
	/// The callers save right after.
	/// </summary>
	public static void onUserBoughtSomething ()
	{
		Saves.curSaves.userPaid = true;
	}
}
