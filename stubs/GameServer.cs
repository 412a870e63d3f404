// Stand-in for the game's server: sessions, settings and orders over HTTP on a prefix its caller gives, the data kept in memory.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly JsonObject data;

	/// <param name="prefix">Such as http://127.0.0.1:PORT/</param>
	/// <param name="dataFile">{"settings": {...}, "players": [{"accessToken": "...", ...}]}</param>
	public GameServer(string prefix, string dataFile)
	{
		data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Task.Run(Serve);
	}

	public void Dispose() { listener.Close(); }

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			JsonObject request = JsonNode.Parse(new StreamReader(context.Request.InputStream).ReadToEnd()).AsObject();
			string answer;
			lock (data) answer = Answer(context.Request.Url.Segments.Last(), request).ToJsonString();
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body);
			context.Response.Close();
		}
	}

	JsonObject Answer(string name, JsonObject request)
	{
		JsonArray players = data["players"].AsArray();
		switch (name)
		{
			case "new_session":
				string token = (string)request["accessToken"];
				if (token == null) return PlayerAnswer(AddPlayer(new JsonObject()));
				JsonNode known = players.FirstOrDefault(p => (string)p["accessToken"] == token);
				return known != null ? PlayerAnswer(known.AsObject()) : Error("invalid_access_token", "no player has this access token");
			case "new_session_with_sdk":
				string platform = (string)request["platform"], sdkToken = (string)request["sdkToken"];
				JsonNode player = players.FirstOrDefault(p => (string)p["platform"] == platform && (string)p["sdkToken"] == sdkToken);
				return PlayerAnswer(player?.AsObject() ?? AddPlayer(new JsonObject { ["platform"] = platform, ["sdkToken"] = sdkToken }));
			case "get_settings":
				return new JsonObject { ["settings"] = data["settings"]?.DeepClone() };
			case "check_orders":
				return new JsonObject { ["orders"] = new JsonArray() };
		}
		return Error("unknown_request", "no request " + name);
	}

	JsonObject AddPlayer(JsonObject player)
	{
		player["accessToken"] = Guid.NewGuid().ToString("N");
		player["tutorialFinished"] = false;
		data["players"].AsArray().Add(player);
		return player;
	}

	JsonObject PlayerAnswer(JsonObject player)
	{
		JsonObject answer = player.DeepClone().AsObject();
		answer["haveNewSettings"] = data["settings"] != null;
		return answer;
	}

	static JsonObject Error(string reasonType, string reason) { return new JsonObject { ["reasonType"] = reasonType, ["reason"] = reason }; }
}
