using System;
using System.IO;
using System.Threading;
using Xunit;

// One test per sample job (27-30, 33) through its host scene; the samples report through their log, so it is kept.
// Where a sample asks the server (the stand-in, in-process), its answers come in real time: frames run until they show.
public class SamplesTests : IDisposable
{
	readonly StringWriter shown = new StringWriter(), logged = new StringWriter();
	readonly TextWriter err = Console.Error;
	readonly IDisposable gs;
	Runner runner;

	// The server stand-in on a free port (its data file as shipped), PUNCH_SERVER pointing at it, the log kept.
	public SamplesTests()
	{
		gs = TestSetup.Server();
		Console.SetError(logged);
	}

	public void Dispose()
	{
		runner.End();
		UnityEngine.EngineLoop.Reset();
		gs.Dispose();
		Environment.SetEnvironmentVariable("PUNCH_SERVER", null);
		Environment.SetEnvironmentVariable("DEVICE_PACKAGES", null);
		Console.SetError(err);
	}

	void Start(string scene, string commands = "", string save = null)
	{
		runner = new Runner(scene, save ?? TestSetup.Folder());
		runner.Start(shown);
		Do(commands);
	}

	void Do(string commands)
	{
		foreach (var line in commands.Split('\n')) runner.Execute(line);
	}

	string Show(params string[] what)
	{
		shown.GetStringBuilder().Clear();
		foreach (var w in what) runner.Execute("show " + w);
		return shown.ToString().TrimEnd('\n');
	}

	// Runs frames for up to 10 s of real time until `show what` prints expected (until then what it shows may not be
	// there yet); returns what it prints then.
	string ShowWhen(string what, string expected)
	{
		for (int i = 0; i < 200; i++)
		{
			try { if (Show(what) == expected) break; }
			catch (ArgumentException) { }
			runner.Execute("wait 0.1");
			Thread.Sleep(50);
		}
		return Show(what);
	}

	// Job 28: each panel's buttons reach their provider: Facebook login (with the profile), share and three events; Play Games
	// login, an achievement unlocked, a score kept, both screens; Game Center's answers (the send-leaderboard handlers send).
	[Fact]
	public void MadSocialSamplePanelsLogInShareSendEventsAchievementsAndScores()
	{
		Start("MadSocialSample", "wait 0.1\ncall MadSocialSample.onFbLogin\nwait 0.2\ncall MadSocialSample.onFbShare\ncall MadSocialSample.onFbEvent0\n"
			+ "call MadSocialSample.onFbEvent1\ncall MadSocialSample.onFbEvent2\ncall MadSocialSample.onGpgLogin\nwait 0.1\n"
			+ "call MadSocialSample.onGpgSendAchievement\ncall MadSocialSample.onGpgSendLeaderboard\nwait 0.1\ncall MadSocialSample.onGpgShowAchievement\n"
			+ "call MadSocialSample.onGpgShowLeaderboard\ncall MadSocialSample.onIOSGCLogin\ncall MadSocialSample.onIOSGCSendAchievement\n"
			+ "call MadSocialSample.onIOSGCSendLeaderboard\nwait 0.1");
		Assert.Equal("Player g00000000000000000001\n[fb_mobile_activate_app, fb_mobile_tutorial_completion  {\"fb_content_id\":\"tutorial_11234\",\"fb_success\":\"1\"}, "
			+ "fb_mobile_level_achieved  {\"fb_content_id\":\"id_testCharacter\",\"fb_level\":99}, fb_mobile_purchase 1000 KRW {\"mygame_packagename\":\"com.synorio.cartoon.item\"}]\n[[sssss, 5]]",
			Show("MadFb._userDisplayName", "FB.LoggedEvents", "PlayGamesPlatform.Instance._scores"));
		foreach (var line in new[] { "onFbSharedResult : True", "Play Games achievements: sssss (unlocked)", "Play Games leaderboards: sssss 5",
			"onIOSGCLoginResult : True", "onIOSGCSendAchievementCallback : True", "onIOSGCSendLeaderboardCallback : True" })
			Assert.Contains(line, logged.ToString());
	}

	// Job 27: the store initialises (its notice), the dropdown lists title and price, a buy goes to the store and comes back
	// unpaid with its notice.
	[Fact]
	public void MadIAPSampleListsPricesAndBuyAnsweredUnpaidShowsItsNotice()
	{
		Start("MadIAPSample");
		Assert.Equal("<b>초기화결과</b>\n성공", ShowWhen("NotiPopup._uiText", "<b>초기화결과</b>\n성공"));
		Assert.Equal("[Fake title for item0 - $0.01, Fake title for item1 - $0.01]", Show("MadIAPSample._dropDown.options"));
		Show("NotiPopup._btnYes.onClick.Invoke()");
		Do("call MadIAPSample.clickBuyBtn");
		Assert.Equal("<b>결재결과</b>\n실패", ShowWhen("NotiPopup._uiText", "<b>결재결과</b>\n실패"));
		Assert.Contains("OnPurchaseFailed : PaymentDeclined", logged.ToString());
	}

	// Job 29: the server's promotion shows its reward; after its page sends the player to the store and the app comes back
	// with the game installed, the reward goes to the sample user's cash and reward-paid is answered.
	[Fact]
	public void DsCrossPromoSampleGivesThePromotionsRewardToTheCashAndSendsRewardPaid()
	{
		Start("DsCrossPromoSample");
		Assert.Equal("User Cash : 0", ShowWhen("DsCrossPromoSample._textUserCash", "User Cash : 0"));
		Assert.Equal("reward :100", ShowWhen("DsCrossPromoSample._textPromoReward", "reward :100"));
		Do("call DsCrossPromoSample.onShowDsPromo\nwait 0.1\npause");
		Environment.SetEnvironmentVariable("DEVICE_PACKAGES", "com.example.othergame");
		Do("resume");
		Assert.Equal("True", ShowWhen("DsCrossPromotion._resDsPromotionRewardPaid.success", "True"));
		Assert.Equal("User Cash : 100\nreward :100\ninactive", Show("DsCrossPromoSample._textUserCash", "DsCrossPromoSample._textGetReward", "DsCrossPromoSample._btnPromo"));
	}

	// A saved sample user that cannot be read is started anew, so the sample still shows its cash.
	[Fact]
	public void DsCrossPromoSampleStartsANewUserOverAnUnreadableSave()
	{
		string save = TestSetup.Folder();
		Directory.CreateDirectory(save);
		File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"s\":{\"sampleUser\":\"{not json\"}}");
		Start("DsCrossPromoSample", "", save);
		Assert.Equal("User Cash : 0", ShowWhen("DsCrossPromoSample._textUserCash", "User Cash : 0"));
	}

	// Job 30: InAppPurchaser, under GameManager, counts in the boot and initialises its own store; a buy goes to the store
	// and comes back unpaid (nothing to reward); a restore is refused off iOS.
	[Fact]
	public void InAppPurchaserCountsInTheBootBuysUnpaidAndRestoresOnlyOnIOS()
	{
		Start("InAppPurchaser", "wait 2\ncall InAppPurchaser.BuyProductID jewel1\nwait 0.1\ncall InAppPurchaser.RestorePurchase");
		Assert.Equal("True\nPurchasing product asychronously: 'jewel1'\n0", Show("GameManager.GetInitState()", "InAppPurchaser.texttestLabel", "InAppPurchaser.nPerChaseId"));
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'jewel1', PurchaseFailureReason: PaymentDeclined", logged.ToString());
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", logged.ToString());
	}

	// Job 33: a HitFX from its pool grows and goes back after 0.05 s, HitFXTest after 0.5 s; SetMap puts the numbered
	// background on the map's texture; FbSetting.instance, without its asset, is a new setting.
	[Fact]
	public void EffectsGoBackToTheirPoolSetMapShowsItsBackgroundAndFbSettingIsMade()
	{
		Start("Effects", "wait 0.1\ncall ObjectPoolManager.Get HitFX");
		Assert.Equal("active\n(1.0, 1.0, 1.0)\nactive", Show("HitFX.gameObject", "HitFX.transform.localScale", "HitFXTest.gameObject"));
		Do("wait 0.1");
		Assert.Equal("inactive\n(1.5, 1.5, 1.0)\nactive", Show("HitFX.gameObject", "HitFX.transform.localScale", "HitFXTest.gameObject"));
		Do("wait 0.5\ncall MapManager.SetMap 3\nwait 0.1");
		Assert.Equal("inactive\nBG3\n (MadSocial.Editor.FbSetting)", Show("HitFXTest.gameObject", "UITexture.mainTexture.name", "FbSetting.instance"));
	}

	// Job 33: the Effects scene loads with no exception: the pools' Player copy finds the game's managers.
	[Fact]
	public void EffectsSceneLoadsWithNoException()
	{
		Start("Effects", "wait 0.1");
		Assert.DoesNotContain("Exception", logged.ToString());
	}
}
