/*
 * Stands in for the game's servers, on 127.0.0.1:
 * - the Ralvaren service: a form POST (serviceName, function, data = MadCrypt text of the JSON call,
 *   length) answered with the MadCrypt text of the JSON reply, under the service's key;
 * - the cross promotion API: a JSON POST, answered in JSON: reward paid when the body has a
 *   promoKey, else the first promotion whose key is not in exList.
 * Service keys, bans, mail, coupons and promotions come from the data file, read at each request.
 * Backups, issued payloads, verified purchases, used coupons and read mail last while it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Mad;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameServer : IDisposable
{
	const int ivSize = 32;
	readonly HttpListener listener = new HttpListener();
	readonly string dataFile;
	readonly Dictionary<string, JToken> backups = new Dictionary<string, JToken>();
	readonly HashSet<string> payloads = new HashSet<string>(), verified = new HashSet<string>(), usedCoupons = new HashSet<string>(), readMail = new HashSet<string>();

	public static void Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8080");
		string data = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "server-data.json");
		new GameServer(port, data);
		Console.WriteLine("Game server on http://127.0.0.1:" + port + " with data " + data + " (PUNCH_SERVER=http://127.0.0.1:" + port + " points the game here; Ctrl+C ends it)");
		Thread.Sleep(Timeout.Infinite);
	}

	public GameServer(int port, string dataFile)
	{
		this.dataFile = dataFile;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				Handle(context);
			}
		});
	}

	public void Dispose()
	{
		listener.Close();
	}

	void Handle(HttpListenerContext context)
	{
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		int status = 200;
		string answer;
		try
		{
			JObject data = JObject.Parse(File.ReadAllText(dataFile));
			if (body.TrimStart().StartsWith("{"))
				answer = Promotion(data, JObject.Parse(body)).ToString(Formatting.None);
			else
				answer = Ralvaren(data, body, ref status);
		}
		catch (Exception e)
		{
			status = 500;
			answer = e.Message;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		context.Response.StatusCode = status;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	string Ralvaren(JObject data, string body, ref int status)
	{
		// the fields come as MadRalvarenRest writes them, not URL-encoded: the base64 data keeps its '+'
		Dictionary<string, string> form = body.Split('&').Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
		string key = (string)data["services"][form["serviceName"]];
		if (key == null)
		{
			status = 403;
			return "unknown service " + form["serviceName"];
		}
		string json = MadCrypt.AESDecrypt256(form["data"], key, ivSize);
		if (json.Length != int.Parse(form["length"]))
		{
			status = 400;
			return "length does not match the data";
		}
		JObject reply = Call(form["function"], JObject.Parse(json), data);
		if (reply == null)
		{
			status = 404;
			return "unknown function " + form["function"];
		}
		return MadCrypt.AESEncrypt256(reply.ToString(Formatting.None), key, ivSize);
	}

	JObject Call(string function, JObject req, JObject data)
	{
		string now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
		string user = (string)req["userId"];
		switch (function)
		{
			case "getCurrentTime":
				return new JObject { ["currentTime"] = now };
			case "getBannedUser": // info 0 marks a banned user: the client shows its ban popup on success with info 0
				return new JObject { ["success"] = true, ["info"] = data["bans"].Any(b => (string)b == user) ? 0 : 1 };
			case "getMailList":
			{
				int count = (int?)req["listCount"] ?? 1, page = (int?)req["page"] ?? 1;
				IEnumerable<JToken> mail = data["mails"].Where(m => ((string)m["userId"] ?? user) == user && !readMail.Contains((string)m["mailId"]));
				return new JObject { ["result"] = new JArray(mail.Skip((page - 1) * count).Take(count).Select(m => new JObject { ["message"] = m["message"], ["mailId"] = m["mailId"], ["item"] = m["item"] })) };
			}
			case "confirmMail": // the call names no user: a mail once confirmed is read for all
			{
				string mailId = (string)req["mailId"];
				return new JObject { ["success"] = data["mails"].Any(m => (string)m["mailId"] == mailId) && readMail.Add(mailId) };
			}
			case "userDataBackup":
				backups[(string)req["uid"]] = req["data"];
				return new JObject { ["success"] = true, ["info"] = 0, ["currentTime"] = now, ["detail"] = "" };
			case "userDataRestore": // info 1: nothing saved for that user
			{
				JToken saved;
				bool found = backups.TryGetValue((string)req["uid"], out saved);
				return new JObject { ["success"] = found, ["info"] = found ? 0 : 1, ["currentTime"] = now, ["detail"] = saved };
			}
			case "getGooglePayLoad":
			{
				string payload = Guid.NewGuid().ToString("N");
				payloads.Add(payload);
				return new JObject { ["developerPayLoad"] = payload, ["created_time"] = now };
			}
			case "verifyGooglePayLoad": // detail 1: payload never issued; 3: already verified (the client then consumes it)
			{
				string payload = (string)req["purchaseData"]?["developerPayload"] ?? "";
				if (verified.Contains(payload))
					return new JObject { ["success"] = false, ["detail"] = 3 };
				bool ok = payloads.Remove(payload) && verified.Add(payload);
				return new JObject { ["success"] = ok, ["detail"] = ok ? 0 : 1 };
			}
			case "verifyiOSPurchase": // detail 1: no receipt, or one already verified
			{
				bool ok = !string.IsNullOrEmpty((string)req["receipt"]) && verified.Add((string)req["receipt"]);
				return new JObject { ["success"] = ok, ["detail"] = ok ? 0 : 1 };
			}
			case "confirmCoupon": // detail 1: no such coupon; 2: this user used it already
			{
				string coupon = (string)req["coupon"], item = (string)data["coupons"][coupon];
				int detail = item == null ? 1 : usedCoupons.Add(user + "\n" + coupon) ? 0 : 2;
				return new JObject { ["success"] = detail == 0, ["detail"] = detail, ["item"] = detail == 0 ? item : "" };
			}
		}
		return null;
	}

	JObject Promotion(JObject data, JObject req)
	{
		JArray promotions = (JArray)data["promotions"];
		if (req["promoKey"] != null) // reward paid; info 1: no such promotion
		{
			bool known = promotions.Any(p => (int)p["promoKey"] == (int)req["promoKey"]);
			return new JObject { ["success"] = known, ["info"] = known ? 0 : 1 };
		}
		List<int> exList = req["exList"]?.Select(k => (int)k).ToList() ?? new List<int>();
		JToken offer = promotions.FirstOrDefault(p => !exList.Contains((int)p["promoKey"]));
		return new JObject { ["success"] = offer != null, ["reference"] = "", ["info"] = offer != null ? 0 : 1, ["detail"] = offer };
	}
}
