using UnityEngine;

/// <summary>
/// No analytics service is here: events are logged.
/// </summary>
public class WeldarixAnalytics : SceneSingleton<WeldarixAnalytics>
{
	public void CommonEvent(string eventName, bool flag)
	{
		Debug.Log("analytics event " + eventName + " (" + flag + ")");
	}
}
