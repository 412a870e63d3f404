/*
 * Builds each scene's objects in code and registers the builders with Host by scene name, so
 * loading a scene runs its builder. The splash images and the loading splash are created inactive.
 * FreePrefix picks the URL that the initializer's HttpRequestDispatcher posts to.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// The engine's part: the objects that each of the game's scenes holds, as its scene file would.
/// </summary>
public static class Scenes
{
	public static void Register(string serverUrl)
	{
		Host.Scenes["splash"] = BuildSplash;
		// The lambda captures serverUrl, so every load of the initializer scene is built with the
		// same URL.
		Host.Scenes["initializer"] = () => BuildInitializer(serverUrl);
		Host.Scenes["mainmenu"] = () => Debug.Log("Scene mainmenu loaded");
		Host.Scenes["ingame"] = () => Debug.Log("Scene ingame loaded");
	}

	/// <summary>
	/// A prefix on a free 127.0.0.1 port.
	/// </summary>
	public static string FreePrefix()
	{
		// Port 0 lets the OS pick any free port, which is read back from the bound endpoint.
		// Stopping the listener releases the port so the server can bind it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	static void BuildSplash()
	{
		SplashScene scene = new GameObject("SplashScene").AddComponent<SplashScene>();
		scene.UNI_PROMPT = new GameObject("UNI_PROMPT");
		scene.splashObjects = new List<GameObject> { Hidden("Splash 1"), Hidden("Splash 2") };
		scene.waitTimePerSplash = 1.5f;
	}

	static void BuildInitializer(string serverUrl)
	{
		Camera camera = new GameObject("RT Test Camera").AddComponent<Camera>();
		camera.backgroundColor = Color.red;
		Initializer initializer = new GameObject("Initializer").AddComponent<Initializer>();
		initializer.SoundPaths = new[] { "event:/UI/Startup" };
		initializer.lowendDevices = new[] { "Low-end Phone" };
		initializer.rtTestCamera = camera;
		new GameObject("Loading").AddComponent<Loading>().splash = Hidden("Loading Splash");
		new GameObject("HttpRequestDispatcher").AddComponent<HttpRequestDispatcher>().serverUrl = serverUrl;
	}

	static GameObject Hidden(string name)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}
}
