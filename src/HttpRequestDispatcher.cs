/*
 * Posts each request's parameters as JSON to serverUrl plus the request's name. A coroutine polls
 * the HTTP task every frame and hands the parsed reply, or null on failure, to the callback.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Weldarix.JSON;

public class HttpRequestDispatcher : SceneSingleton<HttpRequestDispatcher>
{
	public string serverUrl;
	private static readonly HttpClient client = new HttpClient();

	/// <summary>
	/// Calls back on the frame loop with the parsed answer, or with null when the request fails.
	/// </summary>
	public void DispatchRequest(Action<JSONObject> callback, AbstractServiceRequest request)
	{
		StartCoroutine(Dispatch(callback, request));
	}

	private IEnumerator Dispatch(Action<JSONObject> callback, AbstractServiceRequest request)
	{
		Task<string> post = Post(serverUrl + request.Name, request.Parameters.ToString());
		while (!post.IsCompleted)
		{
			yield return null;
		}

		if (post.IsFaulted)
		{
			DebugUtil.Error(request.Name + " failed: " + post.Exception.GetBaseException().Message);
			callback(null);
		}
		else
		{
			callback(JSONObject.Parse(post.Result));
		}
	}

	private static async Task<string> Post(string url, string body)
	{
		HttpResponseMessage response = await client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json"));
		// A non-success status throws here, which faults the task, so the callback receives null.
		response.EnsureSuccessStatusCode();
		return await response.Content.ReadAsStringAsync();
	}
}
