/*
 * An ordered list of JSON values; ToString joins each value's JSON text with commas inside
 * brackets.
 */
using System.Collections;
using System.Collections.Generic;

namespace Weldarix.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		private readonly List<JSONValue> values = new List<JSONValue>();

		public void Add(JSONValue value)
		{
			values.Add(value);
		}

		public IEnumerator<JSONValue> GetEnumerator()
		{
			return values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			// Each element's ToString yields its own JSON, so a list of 1 and "a" prints as
			// [1,"a"].
			return "[" + string.Join(",", values) + "]";
		}
	}
}
