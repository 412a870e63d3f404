/*
 * Runs the initializer scene against a GameServer on a free local prefix, seeded from server.json,
 * stepping 60 fps frames until a given scene loads or an error is logged. Each test starts signed
 * out of the channel SDK and with no access token in GameController. The tests cover a returning
 * player reaching the main menu, a new player on a low-end device being saved and sent into the
 * tutorial, an SDK sign-in winning over a saved token, and an app start requirement holding the
 * session request back. Unknown tokens, a server that does not answer and no connectivity each
 * leave the initializer scene loaded.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The initializer scene as the example builds it, against the game server stand-in on 127.0.0.1.
/// </summary>
public class StartupTests : EngineTest
{
	private readonly GameServer server;

	public StartupTests()
	{
		string prefix = Scenes.FreePrefix();
		server = new GameServer(prefix, Path.Combine(AppContext.BaseDirectory, "server.json"));
		// Registered with the server's own prefix so the scene's requests reach this server.
		Scenes.Register(prefix);
		ChannelSdk.SignIn(null, null);
		Singleton<GameController>.Instance.AccessToken = null;
	}

	public override void Dispose()
	{
		server.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Loads the initializer scene and runs its first frame.
	/// </summary>
	private static void Launch(string savedAccessToken)
	{
		if (savedAccessToken != null) PlayerPrefs.SetString("accessToken", savedAccessToken);
		SceneManager.LoadScene("initializer");
		Host.RunFrame(1 / 60f);
	}

	private static void RunUntil(Func<bool> done)
	{
		// Capped at 1000 frames so a startup that never finishes still ends the loop and the
		// assert after it fails; the short sleep gives the server's thread time to answer between
		// frames.
		for (int frame = 0; frame < 1000 && !done(); frame++)
		{
			Host.RunFrame(1 / 60f);
			Thread.Sleep(2);
		}
	}

	private static void RunUntilScene(string scene)
	{
		RunUntil(() => Host.Scene == scene);
		Assert.Equal(scene, Host.Scene);
	}

	[Fact]
	public void ReturningPlayerReachesTheMainMenu()
	{
		Launch("alice-token");
		GameObject splash = SceneSingletonRequireExisting<Loading>.Instance.splash;
		Host.RunFrame(1 / 60f);
		Assert.True(splash.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("C_RT", -1));
		Assert.Equal(1 / 3f, Time.maximumDeltaTime);

		RunUntilScene("mainmenu");
		Assert.Contains("FMOD one-shot: event:/UI/Startup", log.ToString());
		Assert.Contains("analytics event Receive_New_Settings", log.ToString());
		Assert.Equal("Alice", Singleton<GameController>.Instance.GameData.GetString("name"));
		Assert.Equal("alice-token", Singleton<GameController>.Instance.AccessToken);
	}

	[Fact]
	public void NewPlayerOnALowEndDeviceIsSavedAndStartsTheTutorial()
	{
		Launch(null);
		// The device list is set after the first frame and still takes effect: the low-end path
		// gives maximumDeltaTime 0.067, where the returning player keeps 1/3.
		SceneSingleton<Initializer>.Instance.lowendDevices = new[] { "Other Phone", SystemInfo.deviceModel };

		RunUntilScene("ingame");
		Assert.Equal(0.067f, Time.maximumDeltaTime);
		string token = Singleton<GameController>.Instance.AccessToken;
		// With no saved token the server creates a new player and returns a fresh token, which
		// startup saves under accessToken.
		Assert.NotNull(token);
		Assert.Equal(token, PlayerPrefs.GetString("accessToken"));
		Assert.True(Singleton<CustomSequenceManager>.Instance.IsCustomSequenceActive(typeof(IngameTutorialSequence).ToString()));
	}

	[Fact]
	public void UserSignedInToTheSdkStartsTheSessionWithTheSdkToken()
	{
		// The SDK sign-in wins over the saved alice token, since the name comes from the player
		// matched by platform and SDK token.
		ChannelSdk.SignIn("channel", "carol-sdk");
		Launch("alice-token");

		RunUntilScene("mainmenu");
		Assert.Equal("Carol", Singleton<GameController>.Instance.GameData.GetString("name"));
	}

	[Fact]
	public void AppStartRequirementHoldsTheSessionRequestBack()
	{
		bool passed = false;
		Launch("alice-token");
		SceneSingleton<Initializer>.Instance.AddAppStartRequirement(() => passed);

		// One second of frames with the requirement false sets no token, so no session has been
		// made.
		RunSeconds(1, 1 / 60f);
		Assert.Null(Singleton<GameController>.Instance.AccessToken);

		passed = true;
		RunUntilScene("mainmenu");
	}

	/// <summary>
	/// The error is logged, and the initializer scene stays a while after it.
	/// </summary>
	private void AssertStartupStopsWith(string error)
	{
		RunUntil(() => log.ToString().Contains(error));
		Assert.Contains(error, log.ToString());
		// Half a second more of frames shows that no scene load follows the error.
		RunSeconds(0.5f);
		Assert.Equal("initializer", Host.Scene);
	}

	[Fact]
	public void UnknownAccessTokenIsReportedAndNoSceneLoads()
	{
		Launch("nobody-token");
		AssertStartupStopsWith("Error: server error invalid_access_token");
	}

	[Fact]
	public void StartupStopsWhenNoServerAnswers()
	{
		// A fresh prefix that no server listens on makes the session request fail.
		Scenes.Register(Scenes.FreePrefix());
		Launch("alice-token");
		AssertStartupStopsWith("Error: new_session failed");
	}

	[Fact]
	public void StartupStopsAtTheNetworkCheckWithoutConnectivity()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		Launch("alice-token");
		Host.RunFrame(1 / 60f);
		Assert.Contains("Error: server error no_connection", log.ToString());
		RunSeconds(1);
		Assert.Null(Singleton<GameController>.Instance.AccessToken);
		Assert.Equal("initializer", Host.Scene);
	}
}
