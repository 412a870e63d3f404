using UnityEngine;

/// <summary>
/// Capabilities are kept in PlayerPrefs, so later launches skip their tests.
/// </summary>
public class CapabilityManager
{
	public bool HasCapabilityBeenSet(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public void SetCapability(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
