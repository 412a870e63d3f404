/*
 * Request get_settings, sent with an empty JSON object as its body.
 */
using Weldarix.JSON;

public class GetSettingsRequest : AbstractServiceRequest
{
	public GetSettingsRequest()
		: base("get_settings", new JSONObject())
	{
	}
}
