using System;

public class IAPHandler
{
	public bool LoginWithSDKToken { get; private set; }
	public string SDKToken { get; private set; }
	public string SDKPlatform { get; private set; }

	/// <summary>
	/// Logs in through the channel SDK; a token means the session goes through the SDK.
	/// </summary>
	public void Initialize(Action onDone)
	{
		ChannelSdk.Login((platform, token) => {
			SDKPlatform = platform;
			SDKToken = token;
			LoginWithSDKToken = token != null;
			onDone();
		});
	}
}
