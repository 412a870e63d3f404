/*
 * Base for server calls: Name becomes the URL path and Parameters the JSON body that is posted.
 */
using Weldarix.JSON;

public abstract class AbstractServiceRequest
{
	protected AbstractServiceRequest(string name, JSONObject parameters)
	{
		Name = name;
		Parameters = parameters;
	}

	public string Name { get; private set; }
	public JSONObject Parameters { get; private set; }
}
