/*
 * Request new_session, carrying the access token as its one parameter.
 */
using Weldarix.JSON;

public class NewSessionRequest : AbstractServiceRequest
{
	public NewSessionRequest(string accessToken)
		: base("new_session", new JSONObject { { "accessToken", accessToken } })
	{
	}
}
