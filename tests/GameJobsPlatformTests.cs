using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The platform jobs of the game (12 Google part, 14-16, 18-22, 24-26) through the host's Main scene, with the server
// stand-in in-process (its data written by each test); server answers come in real time, so frames run until they show.
public class GameJobsPlatformTests : IDisposable
{
	const string Player = "g00000000000000000001";
	readonly StringWriter shown = new StringWriter(), logged = new StringWriter();
	readonly TextWriter err = Console.Error;
	readonly string save = TestSetup.Folder();
	IDisposable gs;
	Runner runner;

	public GameJobsPlatformTests() { Console.SetError(logged); }

	public void Dispose()
	{
		runner?.End();
		EngineLoop.Reset();
		gs?.Dispose();
		UnityPurchasing.PaidForTests = globalVal.googlePlus = false;
		foreach (var v in new[] { "PUNCH_SERVER", "DEVICE_PACKAGES", "DEVICE_COUNTRY" }) Environment.SetEnvironmentVariable(v, null);
		Console.SetError(err);
	}

	void Server(string data = "'bans':[],'mails':[],'promotions':[]") { gs = TestSetup.Server(data); }

	// A boot of the Main scene on this test's save, run until the server's clock reached GameManager and the mail was asked.
	void Boot()
	{
		runner?.End();
		runner = new Runner("Main", save);
		logged.GetStringBuilder().Clear();
		runner.Start(shown);
		Until(() => GameManager.Instance.LOCAL_SECOND > 0 && logged.ToString().Contains("requsetBannedUser"));
		Do("wait 0.1");
	}

	void Do(string commands) { foreach (var line in commands.Split('\n')) runner.Execute(line); }

	string Show(params string[] what)
	{
		shown.GetStringBuilder().Clear();
		foreach (var w in what) runner.Execute("show " + w);
		return shown.ToString().TrimEnd('\n');
	}

	// Frames (0.1 s each) for up to 10 s of real time until done.
	void Until(Func<bool> done)
	{
		for (int i = 0; i < 200 && !EngineLoop.QuitRequested && !done(); i++) { runner.Execute("wait 0.1"); Thread.Sleep(20); }
	}

	static string Lang(int id) { return DataManager.Instance.GetLanguage(id); }
	static int Jewels { get { return DataManager.Instance.nJewel; } }

	// Job 12 (Google part): the achievements screen sends each achievement reached; a fresh player has reached none.
	[Fact]
	public void GoogleAchievementsSentForWhatWasReached()
	{
		Server();
		Boot();
		Do("call GPGSManager.ShowAchievementUI\nwait 0.1");
		Assert.Equal("[]", Show("PlayGamesPlatform.Instance._achievements.Keys"));
		Do("call DataManager.SetPunchLevelServer 6\ncall GPGSManager.ShowAchievementUI\nwait 0.1");
		Assert.Equal("[YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_5]", Show("PlayGamesPlatform.Instance._achievements.Keys"));
	}

	// Job 14: the first step's timer runs out, a watched ad pays its 20 jewels and the ladder moves to step 2 (2 rage
	// potions); asking for another ad while one plays gets the failure message.
	[Fact]
	public void FreeRewardLadderPaysAfterTheAdAndStepsOn()
	{
		Server();
		Boot();
		Assert.Equal("inactive", Show("FreeReward.RewardReadyObj"));
		// Turned off and on again, the panel counts its 10 s anew at one second a second.
		Do("wait 1\ncall FreeReward.gameObject.SetActive False\ncall FreeReward.gameObject.SetActive True\nwait 7");
		Assert.Equal("inactive", Show("FreeReward.RewardReadyObj"));
		Do("wait 3");
		Assert.Equal("active", Show("FreeReward.RewardReadyObj"));
		int jewels = Jewels;
		Do("call FreeReward.OnClickWatchBtn\ncall FreeReward.OnClickWatchBtn");
		Assert.Equal("active\n" + Lang(236), Show("MessagePopup.gameObject", "MessagePopup.textLabel"));
		Do("wait 0.1");
		Assert.Equal(jewels + 20, Jewels);
		Assert.Equal("2\ninactive", Show("FreeReward.CurrentRewardCount", "FreeReward.RewardReadyObj"));
		Boot();
		Assert.Equal("2", Show("FreeReward.CurrentRewardCount"));
	}

	// Job 15: closing the home page shows an interstitial; a player who paid (iapPrice) sees none.
	[Fact]
	public void InterstitialWhenAPageClosesUnlessPaid()
	{
		Server();
		Boot();
		Do("call HomePage.OnClickHomeBtn\ncall HomePage.OnClickCloseBtn\nwait 0.1");
		Assert.Contains("Interstitial ad shown", logged.ToString());
		Assert.Equal("inactive", Show("HomePage.HomePagePanel"));
		logged.GetStringBuilder().Clear();
		DataManager.Instance.iapPrice = 1000;
		Do("call HomePage.OnClickHomeBtn\ncall HomePage.OnClickCloseBtn\nwait 0.1");
		Assert.DoesNotContain("Interstitial ad shown", logged.ToString());
	}

	// Job 16: after 300 s the fairy comes to one of its places; three taps drop pick-ups that pay, then it flies off.
	[Fact]
	public void FairyAppearsAndThreeTapsGiveRewards()
	{
		Server();
		Boot();
		Do("wait 300");
		Assert.Contains(Show("Fairy.transform.localPosition"), new[] { "(-300.0, 200.0, 0.0)", "(-100.0, 200.0, 0.0)", "(100.0, 200.0, 0.0)", "(300.0, 200.0, 0.0)" });
		var dm = DataManager.Instance;
		int before = dm.nJewel + dm.nBunnoPotion + dm.nSpeedPotion + dm.nDropPotion;
		Do("call Fairy.ClickFairy\ncall Fairy.ClickFairy\ncall Fairy.ClickFairy\nwait 1.5");
		Assert.True(dm.nJewel + dm.nBunnoPotion + dm.nSpeedPotion + dm.nDropPotion >= before + 3);
		Assert.Equal("(0.0, 1000.0, 0.0)", Show("Fairy.transform.localPosition"));
	}

	// Job 18: the server's clock reaches GameManager; each window pays 100 jewels once with the popup; a new day resets.
	[Fact]
	public void HotTimeWindowsPayOncePerDayFromTheServersClock()
	{
		Server();
		Boot();
		var gm = GameManager.Instance;
		Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - gm.LOCAL_SECOND, -5, 30);
		int day = gm.LOCAL_SECOND - gm.LOCAL_SECOND % 86400, now = gm.LOCAL_SECOND % 86400;
		bool inFirst = now >= 4 * 3600 && now <= 6 * 3600;
		Assert.Equal(inFirst, DataManager.Instance.hotTime1);
		int jewels = Jewels;
		gm.LOCAL_SECOND = day + (inFirst ? 21 : 5) * 3600;
		Do("call GameManager.hotTimeCheck\ncall GameManager.hotTimeCheck");
		Assert.Equal(jewels + 100, Jewels);
		Assert.Equal("active\nX 100", Show("hotTimePopup.gameObject", "hotTimePopup.JewelLabel"));
		DataManager.Instance.nInitDay = 20000101;
		Boot();
		Assert.False(inFirst ? DataManager.Instance.hotTime3 : DataManager.Instance.hotTime1);
	}

	// Job 19: sign-in at boot; a fresh game is refused for backup, a played one is saved; a load brings it back and the
	// restart ends the app after its countdown; the next start has the loaded data.
	[Fact]
	public void GoogleSignInCloudSaveLoadAndRestart()
	{
		Server();
		Boot();
		Assert.Equal("SignIn Success!\n" + Player, Show("GPGSManager.TitleLabel", "GPGSManager.UserIDText"));
		Do("call GPGSManager.SaveBtn\ncall GPGSManager.YesBtn");
		Assert.Equal(Lang(506), Show("GPGSManager.stateText"));
		Do("call DataManager.SetPunchLevelServer 6\ncall GPGSManager.SaveBtn\ncall GPGSManager.YesBtn");
		Until(() => Show("GPGSManager.stateText") == Lang(509));
		int saved = Jewels;
		Do("call DataManager.AddJewel 5000\ncall DataManager.SetPunchLevelServer 9\ncall GPGSManager.LoadBtn\ncall GPGSManager.YesBtn");
		Until(() => Show("GPGSManager.TitleLabel") == Lang(515));
		Assert.Equal(saved, Jewels);
		Do("call GPGSManager.reStart\nwait 5");
		Assert.False(EngineLoop.QuitRequested);
		Do("wait 1.1");
		Assert.True(EngineLoop.QuitRequested);
		Boot();
		Assert.Equal(saved + "\n6", Show("DataManager.Instance.nJewel", "DataManager.Instance.nPunchLevel"));
	}

	// Job 20: the boot asks whether the player is banned, then pays the server's mail once with its popup.
	[Fact]
	public void ServerMailPaidOnceAtBoot()
	{
		Server("'promotions':[],'bans':['someoneElse'],'mails':[{'mailId':'9','userId':'" + Player + "','message':'gift','item':{'cash':30}}]");
		runner = new Runner("Main", save);
		runner.Start(shown);
		int jewels = Jewels;
		Until(() => Show("hotTimePopup.MessageLabel") == "gift");
		Assert.Equal("X 30\ninactive", Show("hotTimePopup.JewelLabel", "MessagePopup.gameObject"));
		Assert.InRange(Jewels - jewels, 30, 130);
		jewels = Jewels;
		Boot();
		Until(() => logged.ToString().Contains("runNotYetConsum"));
		Assert.Equal(jewels, Jewels);
	}

	// Job 20: a banned player gets the ban message at boot and the app ends five seconds later.
	[Fact]
	public void BannedUserIsToldAndTheAppEnds()
	{
		Server("'mails':[],'promotions':[],'bans':['" + Player + "']");
		Boot();
		Until(() => Show("MessagePopup.gameObject") == "active");
		Assert.Equal(Lang(422), Show("MessagePopup.textLabel"));
		Do("wait 4.5");
		Assert.False(EngineLoop.QuitRequested);
		Do("wait 1");
		Assert.True(EngineLoop.QuitRequested);
	}

	// Job 21: the promotion's icon with its reward; its web page sends the player away, who comes back with the game
	// installed: 25 jewels, the popup, the key kept so it is not offered again. Installed already: no icon.
	[Fact]
	public void CrossPromotionRewardWhenThePromotedGameIsInstalled()
	{
		Server("'bans':[],'mails':[],'promotions':[{'promoKey':3,'reward':'25','packageName':'com.example.other','eng':{'webviewUrl':'http://p.example/eng'},'kr':{'webviewUrl':'http://p.example/kr'}}]");
		Boot();
		Until(() => Show("GameManager.PromoLabel") == "reward :25");
		Assert.Equal("active", Show("GameManager.PromoObj"));
		int jewels = Jewels;
		Do("call GameManager.onShowDsPromo\nwait 0.1\npause");
		Environment.SetEnvironmentVariable("DEVICE_PACKAGES", "com.example.other");
		Do("resume\nwait 0.1");
		Assert.Equal(jewels + 25, Jewels);
		Assert.Equal("X 25\ninactive\n[3]", Show("hotTimePopup.JewelLabel", "GameManager.PromoObj", "DataManager.Instance.arPromoIndex"));
		runner.End();
		Directory.Delete(save, true);
		Boot();
		Until(() => DataManager.Instance.arPromoIndex.Count > 0);
		Assert.Equal("inactive\n[3]", Show("GameManager.PromoObj", "DataManager.Instance.arPromoIndex"));
	}

	// Job 22: in an EU country the boot waits on the consent popup (title shown); accepting lets it go on, once for good.
	[Fact]
	public void GdprConsentPopupHoldsTheBootUntilAccepted()
	{
		Server();
		Environment.SetEnvironmentVariable("DEVICE_COUNTRY", "DE");
		runner = new Runner("Main", save);
		runner.Start(shown);
		Do("wait 3");
		Assert.Equal("active\nFalse\nFalse", Show("GameManager.title", "GameManager.bGDPR", "GameManager.GetInitState()"));
		Assert.Equal("Center", GameObject.Find("AcceptPrefabPopup").transform.parent.name);
		Do("call AcceptPopup.OnClickAccept\nwait 2");
		Assert.Equal("inactive\nTrue", Show("GameManager.title", "GameManager.GetInitState()"));
		Boot();
		Assert.Null(GameObject.Find("AcceptPrefabPopup"));
	}

	// Job 24: the SNS link pays 200 jewels once (its button hidden at the next start; its reward page's bonus title gives
	// way to the purchase title for a shop buy after it), Japanese pays 1000 once, and the VIP build pays 1000 once.
	[Fact]
	public void OneTimeRewardsPayOnce()
	{
		Server();
		Boot();
		int jewels = Jewels;
		Do("call GameManager.snsLinkRewardGo\nwait 3.1");
		Assert.Equal(Lang(317), Show("ShopRewardPage.TitleLabel"));
		Do("call ShopRewardPage.OnClickDisactivePageBtn\ncall Shop.OnClickPotionBuyBtn1");
		Assert.Equal(Lang(320), Show("ShopRewardPage.TitleLabel"));
		Do("call HomePage.OnClcikJap\ncall HomePage.OnClickReStartBtn");
		Assert.Equal(jewels + 175, Jewels);
		Assert.True(EngineLoop.QuitRequested);
		Boot();
		Assert.Equal(jewels + 1175, Jewels);
		Assert.Equal("inactive\nX 1000", Show("GameManager.snsLinkObj", "ShopRewardPage.JewelCountLabel"));
		globalVal.googlePlus = true;
		Boot();
		Do("wait 1.5");
		Assert.Equal(jewels + 2175, Jewels);
		Boot();
		Do("wait 1.5");
		Assert.Equal(jewels + 2175, Jewels);
	}

	// Job 25: a paid buy cut off before its check stays pending, and the next boot checks it with the server and consumes it.
	[Fact]
	public void PendingPurchaseConsumedAtBoot()
	{
		Server();
		Boot();
		Func<bool> pending = () => Store.Pending.Exists(l => l[0] == save && l[1] == "jewel1");
		UnityPurchasing.PaidForTests = true;
		Do("call DataManager.SetPunchLevelServer 6\ncall Shop.OnClickJewelBuyBtn1");
		for (int i = 0; i < 200 && !pending(); i++) { runner.Execute("wait 0.03"); Thread.Sleep(20); }
		UnityPurchasing.PaidForTests = false;
		runner.End();
		Assert.True(pending());
		// A new process: MadIAP and DsAPI are plain static singletons that would otherwise remember the transaction and its request.
		foreach (Type t in new[] { typeof(MadIAP), typeof(DsAPI) }) t.GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Boot();
		Until(() => !pending() && IAPMgr.instance._notYetConsumeIdList.Count == 0);
		Assert.False(pending());
		Assert.Empty(IAPMgr.instance._notYetConsumeIdList);
	}

	// Job 26: the notice popup is asked for at boot, shown and closed.
	[Fact]
	public void NoticePopupAtBoot()
	{
		Server();
		Boot();
		Assert.Contains("IGAWorks pop-up shown: notice", logged.ToString());
		Assert.Contains("igaworkPopup successTrue", logged.ToString());
	}

	// Without the server, the boot still ends: no time, no ban, no mail; a cloud load says it failed (empty answers).
	[Fact]
	public void WithoutTheServerBootEndsAndCloudLoadFails()
	{
		Environment.SetEnvironmentVariable("PUNCH_SERVER", "http://127.0.0.1:1");
		runner = new Runner("Main", save);
		runner.Start(shown);
		Do("wait 4");
		Assert.Equal("inactive\n0\ninactive", Show("GameManager.title", "GameManager.LOCAL_SECOND", "MessagePopup.gameObject"));
		GPGSManager.instance.TitleLabel.text = GPGSManager.instance.stateText.text = "";
		Do("call GPGSManager.LoadBtn\ncall GPGSManager.YesBtn");
		Until(() => Show("GPGSManager.TitleLabel") == Lang(512));
		Assert.Equal(Lang(513), Show("GPGSManager.stateText"));
	}

	// Job 16: before its time the fairy waits off screen with its collider off, so no tap reaches it.
	[Fact]
	public void FairyCannotBeTappedBeforeItsTime()
	{
		Server();
		Boot();
		Assert.Equal("(0.0, 1000.0, 0.0)\nFalse", Show("Fairy.transform.localPosition", "BoxCollider@Fairy.enabled"));
	}
}
