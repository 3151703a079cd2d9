using System;
using System.IO;
using Xunit;

// The game's jobs (shared/JOBS.md 1-26) through the host's Main scene, one short test each, grouped by area.
public class GameJobsTests
{
	// Runs the Main scene on the save folder; setup changes the loaded save before the first frame. Returns what
	// `show` printed, one line each.
	static string[] Play(string commands, string save = null, Action<DataManager> setup = null)
	{
		var r = new Runner("Main", save ?? TestSetup.Folder());
		var output = new StringWriter();
		r.Start(output);
		if (setup != null) setup(DataManager.Instance);
		foreach (string line in commands.Split('\n')) r.Execute(line);
		r.End();
		return output.ToString().TrimEnd('\n').Split('\n');
	}

	// A save past the prologue, at chapter 1 stage 0.
	static void Played(DataManager d) { d.bPrologue = true; d.bBossHideCheck = true; }

	// The prologue from the boot: six typed lines, a board, a line, two boards and an upgrade, three lines, the popup.
	const string Prologue = "wait 3\nwait 2\ntap\nwait 2\ntap\nwait 3\ntap\nwait 2\ntap\nwait 2\ntap\nwait 2\ntap\ntap 20\nwait 2\ntap\n"
		+ "tap 20\nwait 2\ntap 20\nwait 2\ncall ReinforcePage.Active\ncall PunchLevelUpBtn.OnClickPunchLevelUpBtn\nwait 1\n"
		+ "tap\nwait 3\ntap\nwait 3\ntap\nwait 3\ntap\nwait 1\n";

	// Job 1, 23: a new save boots into the prologue with the title gone; the prologue's end and the gold punched
	// survive a restart, which resumes at the saved chapter and stage.
	[Fact]
	public void BootStartsThePrologueOnANewSaveAndResumesAnExistingOne()
	{
		string save = TestSetup.Folder();
		Assert.Equal(new[] { "inactive", "True", "active", "False" },
			Play("wait 3\nshow GameManager.title\nshow GameManager.bInit\nshow StageManager.PrologueTextBox\nshow DataManager.bPrologue", save));
		Play(Prologue + "call StageManager.ClosePrologueEndpopup\ntap 30\nwait 2", save);
		string[] resumed = Play("wait 3\nshow DataManager.bPrologue\nshow StageManager.PrologueTextBox\nshow StageManager.ChapterLabel\nshow DataManager.lGold", save);
		Assert.Equal(new[] { "True", "inactive" }, resumed[..2]);
		Assert.Equal("ko:Stage 3 /10", resumed[2]);
		Assert.True(long.Parse(resumed[3]) > 0);
	}

	// Job 2: typed lines advanced by taps, three boards punched down, an upgrade, the end popup, the boss time bar
	// still full; closing the popup saves the prologue as seen, gives 30 speed potions and starts chapter 1.
	[Fact]
	public void PrologueEndsWithItsPopupAndThirtySpeedPotions()
	{
		string[] shown = Play(Prologue + "show EnemyManager.BossTimeSlider.value\nshow StageManager.PrologueEndPopup\ncall StageManager.ClosePrologueEndpopup\n"
			+ "show DataManager.bPrologue\nshow DataManager.nSpeedPotion\nshow StageManager.ChapterLabel");
		Assert.True(float.Parse(shown[0]) > 0.9f);
		Assert.Equal(new[] { "active", "True", "30", "ko:Stage 0 /10" }, shown[1..]);
	}

	// Job 3: taps throw punches that kill enemies, which drop gold and advance the stage.
	[Fact]
	public void PunchesKillEnemiesForGoldAndAdvanceTheStage()
	{
		string[] shown = Play("wait 3\ntap 30\nwait 2\nshow DataManager.lGold\nshow StageManager.ChapterLabel", null, Played);
		Assert.True(long.Parse(shown[0]) > 0);
		Assert.Equal("ko:Stage 2 /10", shown[1]);
	}

	// Job 4: hits fill the rage gauge; a full gauge starts rage mode for its time (5 s at level 0), then it empties.
	[Fact]
	public void HitsFillTheRageGaugeAndRageEndsWithItsTime()
	{
		Assert.Equal(new[] { "100 / 100", "active", "0 / 100", "inactive" }, Play("wait 3\ntap 170\nwait 1\n"
			+ "show PlayerManager.bunnoLabel\nshow BunnoBtn.BunnoBackGround\nwait 6\nshow PlayerManager.bunnoLabel\n"
			+ "show BunnoBtn.BunnoBackGround", null, Played));
	}

	// Job 5: an upgrade pays gold and raises its level, the mark shows while one is affordable; too little gold buys none.
	[Fact]
	public void UpgradesPayGoldAndStopWhenGoldIsShort()
	{
		Assert.Equal(new[] { "active", "2", "1" }, Play("wait 3\nshow GameManager.ExclamationMark\ncall PunchLevelUpBtn.OnClickPunchLevelUpBtn\n"
			+ "call AttackSpeedUpBtn.OnClickSpeedLevelUpBtn\nshow DataManager.GetPunchLevel()\nshow DataManager.GetAttackSpeedLevel()",
			null, d => { Played(d); d.lGold = 100000; }));
		Assert.Equal(new[] { "inactive", "1", "0" }, Play("wait 3\nshow GameManager.ExclamationMark\ncall PunchLevelUpBtn.OnClickPunchLevelUpBtn\n"
			+ "show DataManager.GetPunchLevel()\nshow DataManager.lGold", null, Played));
	}

	// Job 6, 7: a speed potion button uses one (its count saved); the auto attack toggle turns auto attack on.
	[Fact]
	public void PotionButtonUsesOneAndTheToggleTurnsAutoAttackOn()
	{
		Assert.Equal(new[] { "2", "True" }, Play("wait 3\ncall SpeedBtn.OnClickSpeedBtn\nshow DataManager.nSpeedPotion\n"
			+ "call UIToggle.OnClick\nshow PlayerManager.bPmAutoAttack", null, d => { Played(d); d.nSpeedPotion = 3; }));
	}

	// Job 17: the home page shows the version; a language change is saved and its restart ends the app; the exit
	// popup quits.
	[Fact]
	public void HomePageChangesTheLanguageAndRestartsAndTheExitPopupQuits()
	{
		string save = TestSetup.Folder();
		Assert.Equal(new[] { "active", "ver : 1.0.0(1)" }, Play("wait 3\ncall HomePage.OnClickHomeBtn\nshow HomePage.HomePagePanel\nshow HomePage.verText\n"
			+ "call HomePage.OnClcikEnglish\ncall HomePage.OnClickReStartBtn\nshow DataManager.languageType", save, Played));
		Assert.Equal(new[] { "E_ENG" }, Play("wait 3\nshow DataManager.languageType\ncall ExitPopup.OnClickClose\nshow DataManager.languageType", save));
	}

	// Job 3: the chapter boss challenged at stage 10 runs out of time back to stage 10.
	[Fact]
	public void BossTimerRunsOutBackToStageTen()
	{
		Assert.Equal(new[] { "active", "inactive", "ko:Stage 10 /10" }, Play("wait 3\ncall BossBtn.OnClickBossBtn\n"
			+ "wait 2\nshow BossTimeBar.gameObject\nwait 40\nshow BossTimeBar.gameObject\nshow StageManager.ChapterLabel",
			TestSetup.Save("{'bPrologue':true,'bBossHideCheck':true,'nStage':10}")));
	}

	// Job 17 (coupon): the server's answer to a coupon that names 100 jewels pays them; a used one pays nothing more.
	[Fact]
	public void CouponNamingAHundredJewelsPaysThemOnce()
	{
		using (TestSetup.Server("'coupons':{'PUNCH100':'쥬얼100개'}"))
		{
			try
			{
				Assert.Equal(new[] { "100", "100" }, Play("wait 3\ncall RalvarenTest.CouponUse PUNCH100 me\nwait 1\nshow DataManager.nJewel\n"
					+ "call RalvarenTest.CouponUse PUNCH100 me\nwait 1\nshow DataManager.nJewel", null, Played));
			}
			finally { Environment.SetEnvironmentVariable("PUNCH_SERVER", null); }
		}
	}

	// Job 13 (auto touch): the auto-touch pack is bought through the store like the others; answered unpaid it shows
	// the failure, and the store takes the next buy.
	[Fact]
	public void AutoTouchPackAnsweredUnpaidShowsTheFailureAndFreesTheStore()
	{
		Assert.Equal(new[] { "active", "ko:Purchase failed", "active", "0" }, Play("wait 3\ncall GPGSManager.OnClickCloseResultBox\n"
			+ "call Shop.OnClickAutoTouchBtn\nwait 1\nshow GPGSManager.ResultBox\nshow GPGSManager.TitleLabel\ncall GPGSManager.OnClickCloseResultBox\n"
			+ "call Shop.OnClickJewelBuyBtn1\nwait 1\nshow GPGSManager.ResultBox\nshow DataManager.nJewel", null, d => { Played(d); d.lGold = 10; }));
	}

	// Job 17, 6: the exit popup, opened as a button wired to its object's SetActive does, shows its three texts and
	// Cancel closes it; the auto-potion toggle (not the first toggle) is pressed by its object's name.
	[Fact]
	public void ExitPopupOpensWithItsTextsAndTheAutoPotionToggleIsPressedByName()
	{
		Assert.Equal(new[] { "ko:Quit the game?", "ko:Quit", "ko:Cancel", "inactive", "True" }, Play("wait 3\ncall ExitPopup.gameObject.SetActive True\n"
			+ "show ExitPopup.ContentLabel\nshow ExitPopup.YesLabel\nshow ExitPopup.NoLabel\ncall ExitPopup.OnClickCancle\nshow ExitPopup.gameObject\n"
			+ "call UIToggle@AutoPotionToggle.OnClick\nshow AutoPotionToggle.bActive", null, Played));
	}

	// Job 5: the upgrade page's gold label shows the gold left as soon as an upgrade is paid.
	[Fact]
	public void PaidUpgradeShowsTheGoldLeftOnTheUpgradePage()
	{
		string[] shown = Play("wait 3\ncall ReinforcePage.Active\nshow ReinforcePage.GoldLabel\ncall PunchLevelUpBtn.OnClickPunchLevelUpBtn\n"
			+ "show DataManager.lGold\nshow ReinforcePage.GoldLabel", null, d => { Played(d); d.lGold = 4000; });
		Assert.Equal("4,000", shown[0]);
		Assert.True(long.Parse(shown[1]) < 4000);
		Assert.Equal(long.Parse(shown[1]).ToString("#,###"), shown[2]);
	}

	// Job 3 (popups): a tap on the play area closes the jewel popup over play; the retry popup waits for its button.
	[Fact]
	public void PlayAreaTapClosesTheJewelPopupButNotTheRetryPopup()
	{
		Assert.Equal(new[] { "active", "inactive", "active" }, Play("wait 3\ncall hotTimePopup.hotTimeJewelCount 100\ncall RetryPop.ReteryPopUp\n"
			+ "show hotTimePopup.gameObject\ntap\nshow hotTimePopup.gameObject\nshow RetryPop.gameObject", null, Played));
	}
}
