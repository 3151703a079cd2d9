// Stands in for DMSimpleJSON, a SimpleJSON variant (JSON.Parse, JSONNode, JSONClass, JSONArray); Newtonsoft.Json does the work.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DMSimpleJSON
{
	public static class JSON
	{
		// null when the text is not JSON
		public static JSONNode Parse(string aJSON)
		{
			try
			{
				return JSONNode.Wrap(JsonConvert.DeserializeObject<JToken>(aJSON, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	// A missing key or index gives a node without value that equals null; setting it adds it to its parent.
	public class JSONNode
	{
		JToken token;
		JSONNode parent;
		string key;

		internal JSONNode(JToken aToken) { token = aToken; }

		internal static JSONNode Wrap(JToken aToken)
		{
			if (aToken == null) return null;
			if (aToken is JObject) return new JSONClass(aToken);
			if (aToken is JArray) return new JSONArray(aToken);
			return new JSONNode(aToken);
		}

		void Set(JToken aToken)
		{
			if (token != null && token.Parent != null) token.Replace(aToken);
			else if (parent != null) parent.Obj()[key] = aToken;
			token = aToken;
		}

		JObject Obj()
		{
			if (token == null) Set(new JObject());
			return (JObject)token;
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JToken t = token is JObject ? token[aKey] : null;
				return t == null ? new JSONNode(null) { parent = this, key = aKey } : Wrap(t);
			}
			set { Obj()[aKey] = ReferenceEquals(value, null) || value.token == null ? JValue.CreateNull() : value.token; }
		}

		public JSONNode this[int aIndex]
		{
			get { return token is JArray a && aIndex >= 0 && aIndex < a.Count ? Wrap(a[aIndex]) : new JSONNode(null); }
		}

		public int Count { get { return token is JContainer c ? c.Count : 0; } }

		public string Value { get { return token is JValue v && v.Value != null ? System.Convert.ToString(v.Value, CultureInfo.InvariantCulture) : ""; } }

		public int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
			set { Set(new JValue(value)); }
		}

		public bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); }
			set { Set(new JValue(value)); }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		public override string ToString() { return token == null ? "" : token.ToString(Formatting.None); }

		public static implicit operator JSONNode(string s) { return new JSONNode(new JValue(s)); }

		public static bool operator ==(JSONNode a, object b) { return b == null ? ReferenceEquals(a, null) || a.token == null : ReferenceEquals(a, b); }
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONClass : JSONNode
	{
		public JSONClass() : base(new JObject()) { }
		internal JSONClass(JToken aToken) : base(aToken) { }
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JToken aToken) : base(aToken) { }
	}
}
