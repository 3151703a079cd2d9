extern alias server;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine.Purchasing;
using Xunit;

// Job 13's in-app packs through the Main scene, with the server stand-in in-process for the purchase payload.
public class PlatformTests
{
	// The store answers unpaid: the shop shows its failure and the pack is not paid for; only when a test makes the store
	// pay is its price added to the spend (iapPrice) and the failure not shown.
	[Fact]
	public void APurchaseAnswersUnpaidAndTheShopShowsItsFailure()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "{\"services\":{\"punch\":\"YOUR_SERVICE_KEY\"}}");
		Environment.SetEnvironmentVariable("PUNCH_SERVER", "http://127.0.0.1:" + port);
		try {
			using (new server::GameServer(port, file)) {
				Assert.Equal("0 failure", Buy(false));
				Assert.Equal("1000 none", Buy(true));
			}
		} finally {
			UnityPurchasing.PaidForTests = false;
			Environment.SetEnvironmentVariable("PUNCH_SERVER", null);
		}
	}

	// After buying the first jewel pack: the spend, and the result box (none, the purchase failure or another message).
	static string Buy(bool paid)
	{
		UnityPurchasing.PaidForTests = paid;
		Runner r = new Runner("Main", Path.Combine(Path.GetTempPath(), "punch-platform-" + Guid.NewGuid().ToString("N")));
		r.Start(TextWriter.Null);
		foreach (string line in new[] { "wait 3", "call DataManager.SetPunchLevelServer 6", "call GPGSManager.OnClickCloseResultBox", "call Shop.OnClickJewelBuyBtn1" }) r.Execute(line);
		GPGSManager gpgs = GPGSManager.instance;
		for (int i = 0; i < 100 && DataManager.Instance.iapPrice == 0 && !gpgs.ResultBox.activeSelf; i++) {
			Thread.Sleep(20);
			r.Execute("wait 0.1");
		}
		bool failure = gpgs.TitleLabel.text == DataManager.Instance.GetLanguage(429) && gpgs.stateText.text == DataManager.Instance.GetLanguage(430);
		string result = DataManager.Instance.iapPrice + " " + (gpgs.ResultBox.activeSelf ? (failure ? "failure" : "other") : "none");
		r.End();
		return result;
	}
}
