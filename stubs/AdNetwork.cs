// Stand-in for the ad network's SDK: initializes at once and logs each placement shown; no ad is served.
using System;

public static class AdNetwork
{
	public static void Initialize(Action onDone) { onDone(); }
	public static void Show(string placement) { UnityEngine.Debug.Log("Ad shown: " + placement); }
}
