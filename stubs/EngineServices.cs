// Stand-in for the UnityEngine services the scripts call: time, application and device settings, preferences, resources, logging, gizmos, social sign-in, attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float maximumDeltaTime { get; set; } = 1 / 3f;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// Settable here so a caller can cut connectivity; in Unity this property is read-only and
		/// reports the device's actual network state.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Gives the OS description in this stub, unlike Unity, which gives the device's model
		/// name.
		/// </summary>
		public static string deviceModel { get { return RuntimeInformation.OSDescription; } }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		/// <summary>Every live component of the type, active or not, in an array of that type.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			Component[] found = Host.Components().Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}

		/// <summary>
		/// Returns an operation already done and unloads nothing, unlike Unity, which unloads
		/// unused assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message, Object context = null) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Draws nothing; counts what it was asked to draw.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static int linesDrawn { get; set; }
		public static int spheresDrawn { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { linesDrawn++; }
		public static void DrawSphere(Vector3 center, float radius) { spheresDrawn++; }
	}

	/// <summary>No sign-in service is here: authentication always fails.</summary>
	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) { callback(false); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
