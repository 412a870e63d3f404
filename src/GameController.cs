using UnityEngine;
using Weldarix.JSON;

public class GameController
{
	private const string AccessTokenKey = "accessToken";

	public NetworkRequestHandler ServerHandler { get; private set; }
	public string AccessToken { get; set; }
	public JSONObject GameData { get; private set; }

	public GameController()
	{
		ServerHandler = new NetworkRequestHandler();
	}

	/// <summary>
	/// Null where no access token was saved.
	/// </summary>
	public string GetSavedAccessToken()
	{
		return PlayerPrefs.HasKey(AccessTokenKey) ? PlayerPrefs.GetString(AccessTokenKey) : null;
	}

	/// <summary>
	/// Keeps the player's data and saves its access token for later launches.
	/// </summary>
	public void LoadDataFromJson(JSONObject data)
	{
		GameData = data;
		AccessToken = data.GetString(AccessTokenKey);
		PlayerPrefs.SetString(AccessTokenKey, AccessToken);
	}

	public void ServerErrorOccurred(string reasonType, string reason)
	{
		DebugUtil.Error("server error " + reasonType + ": " + reason);
	}

	public void InitializeSocialNetworks()
	{
		Social.localUser.Authenticate(success => Debug.Log("social sign-in " + (success ? "succeeded" : "failed")));
	}
}
