// Stand-in for SimpleJSON: JSON.Parse and node["key"].Value, with the parsing done by System.Text.Json.
using System.Text.Json;

namespace SimpleJSON {

	public static class JSON {
		public static JSONNode Parse (string text) {
			using (JsonDocument document = JsonDocument.Parse (text)) {
				return new JSONNode (document.RootElement.Clone ());
			}
		}
	}

	public class JSONNode {
		readonly JsonElement element;

		internal JSONNode (JsonElement element) {
			this.element = element;
		}

		// A missing key gives an empty node, whose Value is "".
		public JSONNode this [string key] {
			get {
				JsonElement value;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out value)) {
					return new JSONNode (value);
				}
				return new JSONNode (default (JsonElement));
			}
		}

		// A string's text, a number's or literal's own text, "" for anything else.
		public string Value {
			get {
				switch (element.ValueKind) {
				case JsonValueKind.String:
					return element.GetString ();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
				case JsonValueKind.Null:
					return element.GetRawText ();
				default:
					return "";
				}
			}
		}
	}
}
