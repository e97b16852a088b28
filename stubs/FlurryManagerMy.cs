// Stand-in for the analytics service (FlurryManagerMy): writes the event to the log.
using UnityEngine;

public class FlurryManagerMy
{
	public static void logEvent(string name)
	{
		Debug.Log("event: " + name);
	}

	public static void logEventWithParameter(string name, string key, string value)
	{
		Debug.Log("event: " + name + " " + key + "=" + value);
	}
}
