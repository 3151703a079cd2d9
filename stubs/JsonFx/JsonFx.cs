// Stands in for JsonFx (JsonFx.Json: JsonWriter.Serialize, JsonReader.Deserialize<T> by public names); Newtonsoft.Json does the work.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}

	public static class JsonReader
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		// Into a class by its public names; into object or Dictionary<string, object> as plain values (see Plain).
		public static T Deserialize<T>(string value)
		{
			if (typeof(T) != typeof(object) && typeof(T) != typeof(Dictionary<string, object>))
				return JsonConvert.DeserializeObject<T>(value, settings);
			return (T)Plain(JsonConvert.DeserializeObject<JToken>(value, settings));
		}

		// Objects as Dictionary<string, object>, arrays as object[], whole numbers as int (long when larger).
		static object Plain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
				case JTokenType.Array: return token.Select(Plain).ToArray();
				case JTokenType.Integer: long n = (long)token; return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
				default: return ((JValue)token).Value;
			}
		}
	}
}
