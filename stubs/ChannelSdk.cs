// Stand-in for the channel SDK's sign-in: nobody is signed in unless a test signs a user in.
using System;

public static class ChannelSdk
{
	static string platform, token;

	/// <summary>For tests only: the user that later logins answer with; nulls sign out.</summary>
	public static void SignIn(string userPlatform, string userToken)
	{
		platform = userPlatform;
		token = userToken;
	}

	public static void Login(Action<string, string> onDone) { onDone(platform, token); }
}
