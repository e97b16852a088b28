// The host's part: the level scene as the editor would have laid it out.
using UnityEngine;

public static class LevelScene
{
	public static void build()
	{
		Host.common();
	}
}
