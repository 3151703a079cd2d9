using System;
using System.IO;
using System.Threading;
using UnityEngine.Purchasing;
using Xunit;

// Job 13's in-app packs through the Main scene, with the server stand-in in-process for the purchase payload.
public class PlatformTests
{
	// Only when a test makes the store pay is the pack's price added to the spend (iapPrice) and the failure not shown.
	[Fact]
	public void APaidPurchaseAddsItsPriceAndShowsNoFailure()
	{
		try {
			using (TestSetup.Server("'bans':[],'mails':[],'promotions':[]")) {
				Assert.Equal("1000 none", Buy());
			}
		} finally {
			UnityPurchasing.PaidForTests = false;
			Environment.SetEnvironmentVariable("PUNCH_SERVER", null);
		}
	}

	// After buying the first jewel pack: the spend, and the result box (none, the purchase failure or another message).
	static string Buy()
	{
		UnityPurchasing.PaidForTests = true;
		Runner r = new Runner("Main", TestSetup.Folder());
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
