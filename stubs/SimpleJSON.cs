// Stand-in for the SimpleJSON library (not served by NuGet): the members dataController calls,
// with the parsing handed on to System.Text.Json. A JSON null's Value is "null"; a missing key or
// index gives an empty node whose Value is "".
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode : IEnumerable<JSONNode>
	{
		readonly JsonElement element;
		internal JSONNode(JsonElement element) { this.element = element; }

		public JSONNode this[string key] => new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var v) ? v : default);
		public JSONNode this[int index] => new JSONNode(element.ValueKind == JsonValueKind.Array && index < element.GetArrayLength() ? element[index] : default);
		public JSONNode AsArray => this;

		public string Value => element.ValueKind switch
		{
			JsonValueKind.Undefined => "",
			JsonValueKind.String => element.GetString(),
			_ => element.GetRawText(),
		};

		public IEnumerator<JSONNode> GetEnumerator() =>
			(element.ValueKind == JsonValueKind.Array ? element.EnumerateArray().Select(e => new JSONNode(e)) : Enumerable.Empty<JSONNode>()).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public static class JSON
	{
		// Broken text gives null.
		public static JSONNode Parse(string text)
		{
			try { return new JSONNode(JsonDocument.Parse(text).RootElement); }
			catch (JsonException) { return null; }
		}
	}
}
