// Stand-in for the FMOD audio middleware: plays nothing and logs the event path it would play.
using System;

namespace FMODUnity
{
	[AttributeUsage(AttributeTargets.Field)]
	public class EventRefAttribute : Attribute { }

	public static class RuntimeManager
	{
		public static void PlayOneShot(string path) { UnityEngine.Debug.Log("FMOD one-shot: " + path); }
	}
}
