/*
 * The address of a service of the game: when PUNCH_SERVER names a server (the stand-in in
 * stubs/GameServer), the same path on that server; unset, the address as written.
 */
public static class PunchServer {
	public static string Url(string url) {
		string server = System.Environment.GetEnvironmentVariable("PUNCH_SERVER");
		return string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new System.Uri(url).AbsolutePath;
	}
}
