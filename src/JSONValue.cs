/*
 * Holds one JSON value in Value as a string, double, bool, JSONObject, JSONArray or null. Implicit
 * conversions let callers write plain values, as in new JSONObject { { "key", "text" } }.
 * FromElement builds the tree from System.Text.Json elements, and ToString writes JSON text back.
 */
using System.Globalization;
using System.Text.Json;

namespace Weldarix.JSON
{
	/// <summary>
	/// One JSON value: a string, number, boolean, object, array or null.
	/// </summary>
	public class JSONValue
	{
		internal readonly object Value;

		private JSONValue(object value)
		{
			Value = value;
		}

		/// <summary>
		/// The string, or null where the value is no string.
		/// </summary>
		public string Str
		{
			get { return Value as string; }
		}

		public static implicit operator JSONValue(string value) { return new JSONValue(value); }
		public static implicit operator JSONValue(double value) { return new JSONValue(value); }
		public static implicit operator JSONValue(bool value) { return new JSONValue(value); }
		public static implicit operator JSONValue(JSONObject value) { return new JSONValue(value); }
		public static implicit operator JSONValue(JSONArray value) { return new JSONValue(value); }

		internal static JSONValue FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JSONObject obj = new JSONObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj.Add(property.Name, FromElement(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(FromElement(item));
					}
					return array;
				case JsonValueKind.String: return element.GetString();
				// Every number becomes a double, so 9007199254740993 (2^53 + 1) comes back as
				// 9007199254740992.
				case JsonValueKind.Number: return element.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				// JSON null is wrapped rather than returned as a C# null, so ContainsKey counts
				// such a key as present.
				default: return new JSONValue(null);
			}
		}

		public override string ToString()
		{
			if (Value == null) return "null";
			if (Value is bool) return (bool)Value ? "true" : "false";
			// "R" with the invariant culture round-trips the double and always uses a dot, so 0.1
			// is written as 0.1.
			if (Value is double) return ((double)Value).ToString("R", CultureInfo.InvariantCulture);
			if (Value is string) return JsonSerializer.Serialize((string)Value);
			// Objects and arrays write themselves through their own ToString.
			return Value.ToString();
		}
	}
}
