extern alias server;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

// The setup several test classes share.
static class TestSetup
{
	// A new, not yet made folder under the temporary folder (a new save where PUNCH_DATA names it).
	public static string Folder() { return Path.Combine(Path.GetTempPath(), "punch-" + Guid.NewGuid().ToString("N")); }

	// A new save folder holding these saved values (Easy Save 2's File.txt; single quotes for double).
	public static string Save(string json)
	{
		string dir = Folder();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "File.txt"), json.Replace('\'', '"'));
		return dir;
	}

	// The server stand-in on a free port, PUNCH_SERVER pointing at it; its data the game's service key and these entries
	// (single quotes for double), or without them its data file as shipped.
	public static IDisposable Server(string data = null)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string file = Path.Combine(AppContext.BaseDirectory, "server-data.json");
		if (data != null)
		{
			file = Folder() + ".json";
			File.WriteAllText(file, ("{'services':{'punch':'YOUR_SERVICE_KEY'}," + data + "}").Replace('\'', '"'));
		}
		Environment.SetEnvironmentVariable("PUNCH_SERVER", "http://127.0.0.1:" + port);
		return new server::GameServer(port, file);
	}
}
