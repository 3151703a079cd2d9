// Stands in for Easy Save 2 (ES2): values saved by "File.txt?tag=key" into a JSON file under the
// folder named by PUNCH_DATA (default "save"), read at the time of use.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class ES2
{
	static string PathOf (string identifier, out string tag)
	{
		int q = identifier.IndexOf("?tag=", StringComparison.Ordinal);
		tag = q < 0 ? "" : identifier.Substring(q + 5);
		string dir = Environment.GetEnvironmentVariable("PUNCH_DATA");
		return Path.Combine(string.IsNullOrEmpty(dir) ? "save" : dir, q < 0 ? identifier : identifier.Substring(0, q));
	}

	static JsonObject Read (string path)
	{
		return File.Exists(path) ? (JsonObject)JsonNode.Parse(File.ReadAllText(path)) : new JsonObject();
	}

	public static void Save<T> (T data, string identifier)
	{
		string tag, path = PathOf(identifier, out tag);
		JsonObject file = Read(path);
		file[tag] = JsonSerializer.SerializeToNode(data);
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		File.WriteAllText(path, file.ToJsonString());
	}

	public static T Load<T> (string identifier)
	{
		string tag, path = PathOf(identifier, out tag);
		JsonNode node;
		if (!Read(path).TryGetPropertyValue(tag, out node)) throw new Exception("ES2: no data saved as " + identifier);
		return node.Deserialize<T>();
	}

	public static bool Exists (string identifier)
	{
		string tag, path = PathOf(identifier, out tag);
		return Read(path).ContainsKey(tag);
	}
}
