// Stand-in for SimpleJSON, the JSON reader and writer that the game's scripts use, and for the copy
// of it that the AppWarp client carries under its own namespace. System.Text.Json does the parsing.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		readonly JsonNode node;

		internal JSONNode (JsonNode node)
		{
			this.node = node;
		}

		// A missing key or index gives a node whose value is null, as SimpleJSON's does.
		public JSONNode this [string key] {
			get { return new JSONNode (node is JsonObject o ? o [key] : null); }
			set { ((JsonObject)node) [key] = value == null || value.node == null ? null : value.node.DeepClone (); }
		}

		public JSONNode this [int index] {
			get { return new JSONNode (node is JsonArray a && index >= 0 && index < a.Count ? a [index] : null); }
		}

		public int Count {
			get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; }
		}

		// The text of a value: a string unquoted, a number or a literal as written.
		public string Value {
			get {
				if (node is JsonValue v && v.TryGetValue (out string s))
					return s;
				return node == null ? null : node.ToJsonString (options);
			}
		}

		// The node as JSON, so a string value comes quoted.
		public override string ToString ()
		{
			return node == null ? string.Empty : node.ToJsonString (options);
		}

		public static implicit operator string (JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static implicit operator JSONNode (string s)
		{
			return new JSONNode (s == null ? null : JsonValue.Create (s));
		}
	}

	public class JSONClass : JSONNode
	{
		public JSONClass () : base (new JsonObject ())
		{
		}
	}

	public static class JSON
	{
		public static JSONNode Parse (string aJSON)
		{
			return new JSONNode (JsonNode.Parse (aJSON));
		}
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.SimpleJSON
{
	public class JSONClass : global::SimpleJSON.JSONClass
	{
	}

	public static class JSON
	{
		public static global::SimpleJSON.JSONNode Parse (string aJSON)
		{
			return global::SimpleJSON.JSON.Parse (aJSON);
		}
	}
}
