extern alias server;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DMSimpleJSON;
using JsonFx.Json;
using Mad;
using Synorio;
using UnityEngine;
using Xunit;

// The game's server calls against the stand-in server (stubs/GameServer) run in-process, with PUNCH_SERVER pointing at it.
public class ServerTests : IDisposable
{
	const string Data = "{'services':{'punch':'YOUR_SERVICE_KEY'},'bans':['bad'],'mails':[{'mailId':'7','message':'hi','item':{'cash':30}}],"
		+ "'coupons':{'C1':'gold'},'promotions':[{'promoKey':4,'reward':'25','packageName':'p4'},{'promoKey':5,'reward':'50','packageName':'p5'}]}";
	readonly server::GameServer server;

	public ServerTests()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string file = Path.Combine(Path.GetTempPath(), "punch-server-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(file, Data.Replace('\'', '"'));
		server = new server::GameServer(port, file);
		Environment.SetEnvironmentVariable("PUNCH_SERVER", "http://127.0.0.1:" + port);
		EngineLoop.Reset();
		DsHttpsObject.Instance.setRalvarenService(PunchServer.Url("https://pf.gamestudio.example"), "punch", "YOUR_SERVICE_KEY");
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		server.Dispose();
		Environment.SetEnvironmentVariable("PUNCH_SERVER", null);
	}

	static void FramesUntil(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done() && clock.ElapsedMilliseconds < 10000) { EngineLoop.Frame(); Thread.Sleep(5); }
		for (int i = 0; i < 3; i++) EngineLoop.Frame();
	}

	static string Post(string function, string json)
	{
		string answer = null;
		DsHttpsObject.Instance.post(function, json, (id, res) => answer = res);
		FramesUntil(() => answer != null);
		return answer;
	}

	// Each post gets its own id and one answer, in a frame on the main thread after post returned; a failure answers empty and keeps its error.
	[Fact]
	public void PostAnswersOnceOnTheMainThreadAndKeepsErrors()
	{
		var answers = new Dictionary<int, List<string>>();
		int thread = 0;
		DsHttpsObject.DsHttpsDelegate callback = (id, json) => { answers[id].Add(json); thread = Environment.CurrentManagedThreadId; };
		int time = DsHttpsObject.Instance.post("getCurrentTime", "{}", callback);
		answers[time] = new List<string>();
		int wrong = DsHttpsObject.Instance.post("noSuchFunction", "{}", callback);
		answers[wrong] = new List<string>();
		Assert.Empty(answers[time]);
		FramesUntil(() => answers[time].Count + answers[wrong].Count == 2);
		Assert.Equal(Environment.CurrentManagedThreadId, thread);
		Assert.Single(answers[time]);
		long ms = long.Parse(JSON.Parse(answers[time][0])["currentTime"].Value);
		Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - ms, 0, 10000);
		Assert.Equal(new[] { "" }, answers[wrong]);
		Assert.Equal(404, DsHttpsObject.Instance.getError(wrong).reqStatusCode);
	}

	class Restore { public bool success; public int info; public string currentTime; public SerializableDataClass detail; }

	// GPGSManager's backup (JsonUtility of uid and SerializableDataClass) comes back whole on restore, by user.
	[Fact]
	public void BackupRestoresWhatWasSaved()
	{
		var data = new SerializableDataClass { lGold = 123456789012, nPunchLevel = 42, arSkin = new[] { false, true }, arPromoIndex = new List<int> { 3 } };
		Assert.Contains("\"info\":0", Post("userDataBackup", "{\"uid\":\"u1\",\"data\":" + JsonUtility.ToJson(data) + "}"));
		Restore restored = JsonUtility.FromJson<Restore>(Post("userDataRestore", "{\"uid\":\"u1\"}"));
		Assert.Equal(0, restored.info);
		Assert.Equal(JsonUtility.ToJson(data), JsonUtility.ToJson(restored.detail));
		Assert.Equal(1, JsonUtility.FromJson<Restore>(Post("userDataRestore", "{\"uid\":\"u2\"}")).info);
	}

	// MadRalvarenRest's own wire (unencoded form, MadCrypt both ways) to the coupon address: a coupon pays once per user.
	[Fact]
	public void CouponAnswersFromTheServersData()
	{
		var answers = new List<string>();
		MadRalvarenRest.Instance.OnRalvarenResponse += (id, json) => answers.Add(json);
		foreach (string call in new[] { "C1\",\"userId\":\"u1", "C1\",\"userId\":\"u1", "C1\",\"userId\":\"u2", "C9\",\"userId\":\"u1" })
			MadRalvarenRest.Instance.post(1, "confirmCoupon", "{\"coupon\":\"" + call + "\"}");
		Assert.Equal(new[] { "{\"success\":true,\"detail\":0,\"item\":\"gold\"}", "{\"success\":false,\"detail\":2,\"item\":\"\"}",
			"{\"success\":true,\"detail\":0,\"item\":\"gold\"}", "{\"success\":false,\"detail\":1,\"item\":\"\"}" }, answers);
	}

	// GameManager's requests and reads (DMSimpleJSON): a banned user gets info 0, a mail's cash comes from the data, once confirmed it is gone.
	[Fact]
	public void BanAndMailAnswerFromTheServersData()
	{
		Assert.Equal(0, JSON.Parse(Post("getBannedUser", "{\"userId\":\"bad\"}"))["info"].AsInt);
		Assert.Equal(1, JSON.Parse(Post("getBannedUser", "{\"userId\":\"good\"}"))["info"].AsInt);
		var list = new JSONClass();
		list["userId"] = "good";
		list["listCount"].AsInt = 1;
		list["page"].AsInt = 1;
		JSONArray mail = JSON.Parse(Post("getMailList", list.ToString()))["result"].AsArray;
		Assert.Equal(30, mail[0]["item"]["cash"].AsInt);
		var confirm = new JSONClass();
		confirm["mailId"] = mail[0]["mailId"].Value;
		confirm["isDel"].AsBool = true;
		Assert.Equal("{\"mailId\":\"7\",\"isDel\":true}", confirm.ToString());
		Assert.True(JSON.Parse(Post("confirmMail", confirm.ToString()))["success"].AsBool);
		Assert.False(JSON.Parse(Post("confirmMail", confirm.ToString()))["success"].AsBool);
		Assert.Equal(0, JSON.Parse(Post("getMailList", list.ToString()))["result"].AsArray.Count);
	}

	// DsAPI as MadIAP uses it: a payload the server issued passes its receipt check once, then answers detail 3 (already
	// verified, consumed by MadIAP); a payload never issued fails with detail 1.
	[Fact]
	public void IssuedPayloadIsVerifiedOnce()
	{
		DsAPI.instance.setRalvarenService(PunchServer.Url("https://pf.examplestudio.example"), "punch", "YOUR_SERVICE_KEY");
		var answers = new List<string>();
		DsAPI.instance.requestGooglePayLoad("u1", MadUtil.instance.getHash("jewel1"), 1000, (id, json) => answers.Add(json));
		FramesUntil(() => answers.Count == 1);
		string payload = (string)MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>(answers[0])["developerPayLoad"];
		foreach (string sent in new[] { payload, payload, "forged" })
		{
			string json = JsonWriter.Serialize(new Dictionary<string, string> { { "productId", "jewel1" }, { "developerPayload", sent } });
			string receipt = JsonWriter.Serialize(new Dictionary<string, string> { { "Payload", JsonWriter.Serialize(new Dictionary<string, string> { { "json", json } }) } });
			int count = answers.Count + 1;
			DsAPI.instance.requestGoogleVerifyReceipt("jewel1", receipt, (id, res) => answers.Add(res));
			FramesUntil(() => answers.Count == count);
		}
		Assert.Equal(new[] { "{\"success\":true,\"detail\":0}", "{\"success\":false,\"detail\":3}", "{\"success\":false,\"detail\":1}" }, answers.GetRange(1, 3));
	}

	// DsCrossPromotion asks its address (now the stand-in) with its exclusion list and gets the next promotion's key and reward.
	[Fact]
	public void PromotionAnswersFromTheServersData()
	{
		ResDsPromotion res = null;
		DsCrossPromotion.create("punch", DsCrossPromotion.Language.Kr, DsCrossPromotion.DSPromotionMarket.google, null)
			.requestDsCrossPromotionInfo(new List<int> { 4 }, r => res = r);
		FramesUntil(() => res != null);
		Assert.True(res.success);
		Assert.Equal(5, res.promoKey);
		Assert.Equal("50", res.info);
	}

	// The shapes the callers read: MadCrypt round-trips; MadUtil parses to dictionaries with bools and boxed ints (MadIAP)
	// and writes HttpRequestError by its fields (DsAPI); JsonFx fills classes by field name; DMSimpleJSON's missing key is null.
	[Fact]
	public void CryptAndJsonShapesAsTheCallersReadThem()
	{
		string cipher = MadCrypt.AESEncrypt256("{\"item\":\"쥬얼100개\"}", "YOUR_SERVICE_KEY", 32);
		Assert.DoesNotContain("item", cipher);
		Assert.Equal("{\"item\":\"쥬얼100개\"}", MadCrypt.AESDecrypt256(cipher, "YOUR_SERVICE_KEY", 32));
		var json = MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>("{\"success\":false,\"detail\":3,\"payLoadData\":{\"developerPayLoad\":\"p\"}}");
		Assert.Equal(false, json["success"]);
		Assert.Equal(3, (int)json["detail"]);
		Assert.Equal("p", (json["payLoadData"] as Dictionary<string, object>)["developerPayLoad"] as string);
		Assert.Null(MadUtil.instance.jsonObjToJsonStr<Dictionary<string, object>>("request error"));
		Assert.Equal("{\"reqStatusCode\":404,\"msg\":\"x\"}", MadUtil.instance.jsonStrToJsonObj(new DsHttpsObject.HttpRequestError { reqStatusCode = 404, msg = "x" }));
		var info = JsonReader.Deserialize<DSCrossInfo>("{\"success\":true,\"detail\":{\"promoKey\":2,\"reward\":\"10\",\"kr\":{\"webviewUrl\":\"w\"}}}");
		Assert.Equal("w", info.detail.kr.webviewUrl);
		Assert.True(JSON.Parse("{\"a\":[]}")["b"] == null);
		Assert.Null(JSON.Parse("{\"a\":[]}")["b"].AsArray);
	}
}
