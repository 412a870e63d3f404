/*
 * Parses text with System.Text.Json into JSONValue trees and keeps the root only if it is an
 * object. The getters search keys in insertion order and fall back to null, 0 or false when a key
 * is missing or holds another type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Weldarix.JSON
{
	/// <summary>
	/// A JSON object that keeps its keys in the order they were added.
	/// </summary>
	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		private readonly List<KeyValuePair<string, JSONValue>> pairs = new List<KeyValuePair<string, JSONValue>>();

		/// <summary>
		/// Null where the text is no JSON object.
		/// </summary>
		public static JSONObject Parse(string text)
		{
			using (JsonDocument document = JsonDocument.Parse(text))
			{
				// A root array, string or number gives null here, because the as-cast fails.
				return JSONValue.FromElement(document.RootElement).Value as JSONObject;
			}
		}

		public void Add(string key, JSONValue value)
		{
			// Add never replaces: a key added twice appears twice in ToString, and Get finds the
			// first.
			pairs.Add(new KeyValuePair<string, JSONValue>(key, value));
		}

		public bool ContainsKey(string key)
		{
			// A key whose value is JSON null still counts as present, because Get returns its
			// wrapper, not null.
			return Get(key) != null;
		}

		public string GetString(string key)
		{
			JSONValue value = Get(key);
			return value == null ? null : value.Str;
		}

		public double GetNumber(string key)
		{
			JSONValue value = Get(key);
			return value != null && value.Value is double ? (double)value.Value : 0;
		}

		public bool GetBoolean(string key)
		{
			JSONValue value = Get(key);
			return value != null && value.Value is bool && (bool)value.Value;
		}

		public JSONArray GetArray(string key)
		{
			JSONValue value = Get(key);
			return value == null ? null : value.Value as JSONArray;
		}

		private JSONValue Get(string key)
		{
			// When no key matches, FirstOrDefault gives a default pair whose Value is null.
			return pairs.FirstOrDefault(p => p.Key == key).Value;
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
		{
			return pairs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return "{" + string.Join(",", pairs.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value)) + "}";
		}
	}
}
