/*
 * Searches the scene for T on every access, with no caching. If there is none, it logs an error
 * and returns null.
 */
using UnityEngine;

public class SceneSingletonRequireExisting<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			T instance = FindObjectOfType<T>();
			if (instance == null)
			{
				Debug.LogError("No " + typeof(T).Name + " in the scene");
			}
			return instance;
		}
	}
}
