/*
 * Startup runs as a chain of callbacks and coroutines. The network check's success callback starts
 * server handler initialization and the DoAppStart poll. The session request that poll sends leads
 * through optional settings and the order check to gameDataInitialized, the flag
 * WaitForInitializeReady waits on before loading the main menu.
 */
using System;
using UnityEngine;
using FMODUnity;
using System.Collections;
using System.Collections.Generic;

/* 
 * Initializer plays the startup sound, checks device capabilities,
 * waits for the network and server handler, sends the new session request,
 * loads the game data and settings from the response, checks old orders
 * and then loads the main menu.
 */
public class Initializer : SceneSingleton<Initializer> {
    /// <summary>
    /// Substrings matched case-sensitively against SystemInfo.deviceModel; one hit marks the device
    /// as low-end.
    /// </summary>
    public string[] lowendDevices;
    public Camera rtTestCamera;

	/// <summary>
	/// Requirements are read only by DoAppStart's polling, so one added after every requirement has
	/// passed is never checked.
	/// </summary>
	public void AddAppStartRequirement(Requirement req)
	{
		appStartRequirements.Add(req);
	}
	public delegate bool Requirement();

	protected override void Awake()
	{
		base.Awake();

        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 1;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        PlaySound();
	}

	[EventRef]
    public string[] SoundPaths;
	private void Start()
	{
		SceneSingletonRequireExisting<Loading>.Instance.ShowSplash();
		CheckCapability();
		InitObfuscators ();
		CheckInternetConnectivity();
	}

	protected void CheckCapability()
	{
		CheckRenderTargetCapability();
        bool isLowEndDevice = false;
        if(lowendDevices != null)
        {
            foreach (string device in lowendDevices)
            {
                if(SystemInfo.deviceModel.Contains(device))
                {
                    isLowEndDevice = true;
                    break;
                }
            }
        }

        // Capping the per-frame delta at 0.067 s, about 15 frames per second, keeps one slow frame
        // from advancing time-driven logic by more than that step.
        if (isLowEndDevice)
            Time.maximumDeltaTime = 0.067f;
	}

	protected void CheckRenderTargetCapability()
	{
		// The result is cached in CapabilityManager under C_RT, so the snapshot test runs only
		// while no value has been set.
		if (Singleton<CapabilityManager>.Instance.HasCapabilityBeenSet("C_RT")) return;

		Texture2D snapshot = UtilityFunctions.TakeSnapshot(rtTestCamera, 2, RenderTextureFormat.ARGB32);
		Color color = snapshot.GetPixel(0, 0);
		// Render targets count as supported when the red channel of the first snapshot pixel is
		// above zero.
		bool isRenderTargetSupported = color.r > 0.0f;
		Singleton<CapabilityManager>.Instance.SetCapability("C_RT", isRenderTargetSupported);
		// The snapshot texture is destroyed explicitly, because runtime textures are not freed by
		// garbage collection alone.
		Destroy(snapshot);
	}

	protected void InitObfuscators()
	{
		System.Random rand = new System.Random();
		ObfuscatedInteger.xorFactor = rand.Next();
		GeminiObfuscatedInteger.xorFactor = rand.Next();
	}

	private void CheckInternetConnectivity()
	{
		GameController controller = Singleton<GameController>.Instance;

		// Check if the device has internet connectivity
		controller.ServerHandler.NetworkCheck(OnNetworkCheckSuccess);
	}

	private void OnNetworkCheckSuccess()
	{
		NetworkRequestHandler handler = Singleton<GameController>.Instance.ServerHandler;
		handler.Initialize(OnServerHandlerInitializationDone);

		// DoAppStart polls handler.IsReady, so the session request waits until the handler reports
		// ready.
		AddAppStartRequirement(handler.IsReady);
		StartCoroutine(DoAppStart());
	}

	IEnumerator DoAppStart()
	{
		while (true)
		{
			// Yielding first means the requirements are checked no earlier than the next frame.
			// They are then checked once per frame until the first pass where every one returns
			// true.
			yield return null;
			bool allRequirementPassed = true;
			foreach (Requirement req in appStartRequirements)
			{
				if (!req())
				{
					allRequirementPassed = false;
					break;
				}
			}

			if (allRequirementPassed) break;
		}

		SendAppStartRequest();

		StartCoroutine(WaitForInitializeReady());
	}

	private void SendAppStartRequest()
	{
		AbstractServiceRequest startRequest;
		
		//Send new_session_with_sdk request if required
		if (Singleton<GameController>.Instance.ServerHandler.iapHandler.LoginWithSDKToken)
		{
			string sdkToken = Singleton<GameController>.Instance.ServerHandler.iapHandler.SDKToken;
			string platformName = Singleton<GameController>.Instance.ServerHandler.iapHandler.SDKPlatform;

			startRequest = new NewSessionRequest_WithSDK(platformName, sdkToken);
		}
		else
		{
			// The in-memory access token is preferred; the saved one is used only when it is null.
			string accessToken = Singleton<GameController>.Instance.AccessToken ?? Singleton<GameController>.Instance.GetSavedAccessToken();
			startRequest = new NewSessionRequest(accessToken);
		}

		SceneSingleton<HttpRequestDispatcher>.Instance.DispatchRequest(HandleNewSessionResponse, startRequest);
	}

	private IEnumerator WaitForInitializeReady()
	{
		while (!gameDataInitialized)
		{
			yield return null;
		}
		
		Singleton<CustomSequenceManager>.Instance.CustomSequenceEventOccurred("TE_GameStarted");

		if (Singleton<CustomSequenceManager>.Instance.IsCustomSequenceActive(typeof(IngameTutorialSequence).ToString()))
		{
			// wait till the tutorial sequece launched the game
			yield break;
		}

		SceneSingletonRequireExisting<Loading>.Instance.LoadMainmenuAtStart();
	}

	private void HandleNewSessionResponse(Weldarix.JSON.JSONObject response)
	{
        
		// A null response returns without setting gameDataInitialized, so WaitForInitializeReady
		// keeps waiting.
		if (response == null) return;

		string reasonType;
		string reasonString;
		NetworkRequestHandler.ParseErrorFromResponse(response, out reasonType, out reasonString);

		// A non-null reasonType marks a server error; that path also leaves gameDataInitialized
		// unset.
		if (reasonType != null)
		{
			Singleton<GameController>.Instance.ServerErrorOccurred(reasonType, reasonString);
		}
		else
		{
			Singleton<GameController>.Instance.InitializeSocialNetworks();

			Singleton<GameController>.Instance.LoadDataFromJson(response);
			// Both branches end in CheckOrders, so the flag is set only after any new settings are
			// fetched.
			if (response.GetBoolean("haveNewSettings"))
			{
				Singleton<GameController>.Instance.ServerHandler.FetchSettings(
					() => {
						SceneSingleton<WeldarixAnalytics>.Instance.CommonEvent("Receive_New_Settings", false);
						CheckOrders();
					});
			}
			else
			{
				CheckOrders();
			}
		}
	}

	private void OnServerHandlerInitializationDone(bool success, string reason)
	{
		if (!success)
		{
			DebugUtil.Error("server handler initialization failed: " + reason);
			GameController controller = Singleton<GameController>.Instance;
			// A failure immediately calls Initialize again with this same callback, so retries
			// repeat without delay or limit until one succeeds.
			controller.ServerHandler.Initialize(OnServerHandlerInitializationDone);
		}
	}

	private void CheckOrders() {
		Singleton<GameController>.Instance.ServerHandler.CheckOldOrders(()=> {
			// Setting this flag is the one point that releases WaitForInitializeReady.
			gameDataInitialized = true;
		});
	}

    private readonly List<Requirement> appStartRequirements = new List<Requirement>();
    private bool gameDataInitialized = false;



    private void PlaySound(){
		string path = UtilityFunctions.GetRandomEntryFromList(SoundPaths);
        RuntimeManager.PlayOneShot (path);
    }
}
