using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	private static readonly List<Component> pooled = new List<Component>();

	/// <summary>
	/// Takes the object back for reuse and clears the caller's reference.
	/// </summary>
	public static void Return<T>(ref T obj, bool deactivate = false) where T : Component
	{
		if (deactivate)
		{
			obj.gameObject.SetActive(false);
		}
		pooled.Add(obj);
		obj = null;
	}
}
