/*
 * Request check_orders, with the access token as its only parameter.
 */
using Weldarix.JSON;

public class CheckOrdersRequest : AbstractServiceRequest
{
	public CheckOrdersRequest(string accessToken)
		: base("check_orders", new JSONObject { { "accessToken", accessToken } })
	{
	}
}
