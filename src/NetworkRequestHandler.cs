using System;
using UnityEngine;
using Weldarix.JSON;

public class NetworkRequestHandler
{
	public IAPHandler iapHandler = new IAPHandler();
	private bool ready;

	public JSONObject Settings { get; private set; }

	/// <summary>
	/// Calls onSuccess where the internet is reachable; else reports a server error.
	/// </summary>
	public void NetworkCheck(Action onSuccess)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Singleton<GameController>.Instance.ServerErrorOccurred("no_connection", "the internet is not reachable");
			return;
		}
		onSuccess();
	}

	public void Initialize(Action<bool, string> onDone)
	{
		iapHandler.Initialize(() => {
			ready = true;
			onDone(true, null);
		});
	}

	public bool IsReady()
	{
		return ready;
	}

	/// <summary>
	/// Both are null where the response has no reasonType.
	/// </summary>
	public static void ParseErrorFromResponse(JSONObject response, out string reasonType, out string reasonString)
	{
		reasonType = response.GetString("reasonType");
		reasonString = reasonType == null ? null : response.GetString("reason");
	}

	/// <summary>
	/// Keeps the get_settings answer, which holds them under "settings", then calls onDone.
	/// </summary>
	public void FetchSettings(Action onDone)
	{
		SceneSingleton<HttpRequestDispatcher>.Instance.DispatchRequest(response => {
			if (response == null) return;
			Settings = response;
			onDone();
		}, new GetSettingsRequest());
	}

	public void CheckOldOrders(Action onDone)
	{
		SceneSingleton<HttpRequestDispatcher>.Instance.DispatchRequest(response => {
			if (response == null) return;
			onDone();
		}, new CheckOrdersRequest(Singleton<GameController>.Instance.AccessToken));
	}
}
