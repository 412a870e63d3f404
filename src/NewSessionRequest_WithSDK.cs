/*
 * Request new_session_with_sdk, which sends the SDK platform and token as parameters.
 */
using Weldarix.JSON;

public class NewSessionRequest_WithSDK : AbstractServiceRequest
{
	public NewSessionRequest_WithSDK(string platform, string sdkToken)
		: base("new_session_with_sdk", new JSONObject { { "platform", platform }, { "sdkToken", sdkToken } })
	{
	}
}
