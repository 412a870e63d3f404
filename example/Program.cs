using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part from the splash scene to the main menu, against the game server
/// stand-in on 127.0.0.1. Usage: dotnet run --project example -- [accessToken]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefix = Scenes.FreePrefix();
		using (GameServer server = new GameServer(prefix, Path.Combine(AppContext.BaseDirectory, "server.json")))
		{
			Scenes.Register(prefix);
			if (args.Length > 0) PlayerPrefs.SetString("accessToken", args[0]);
			SceneManager.LoadScene("splash");
			for (int frame = 0; frame < 600 && Host.Scene != "mainmenu" && Host.Scene != "ingame"; frame++)
			{
				Host.RunFrame(1 / 60f);
				Thread.Sleep(16);
			}
		}

		Console.WriteLine("Scene reached: " + Host.Scene);
		Console.WriteLine("Player data: " + Singleton<GameController>.Instance.GameData);
		return Host.Scene == "mainmenu" || Host.Scene == "ingame" ? 0 : 1;
	}
}
