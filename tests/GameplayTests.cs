using Xunit;

public class GameplayTests
{
	static string Run(string json, string commands)
	{
		return new Runner("Main", TestSetup.Save(json)).Run(commands);
	}

	// The kill at stage 9 (the stage started here, whatever the boot did) brings the chapter boss, whose kill opens the
	// next chapter.
	[Fact]
	public void KillAtStageNineBringsTheBossWhoseKillOpensTheNextChapter()
	{
		Assert.Equal("10\nactive\n2\ninactive", Run("{\"bPrologue\":true,\"nStage\":9,\"nPunchLevel\":30}",
			"wait 3\ncall StageManager.StartChapter False\nwait 1\ntap\nwait 1.5\nshow DataManager.nStage\nshow EnemyManager.BossTimeSlider.gameObject\n"
			+ "wait 1\ntap 10\nwait 1\nshow DataManager.nChapter\nshow BossBtn.gameObject"));
	}

	// A speed potion is taken once (a second use while it runs is refused) and its effect runs for 30 s of unpaused
	// time: PotionStopState(false) holds it, then it ends. Chapter 1000's enemy outlasts the punches, so no boss stops
	// the potions.
	[Fact]
	public void PotionEffectStartsAndEndsWithItsTime()
	{
		Assert.Equal("True\n1\nTrue\nTrue\nFalse", Run("{\"bPrologue\":true,\"nChapter\":1000,\"nSpeedPotion\":2}",
			"wait 3\ncall SpeedBtn.OnClickSpeedBtn\ncall SpeedBtn.OnClickSpeedBtn\nshow PlayerManager.bPmSpeedPotion\nshow DataManager.nSpeedPotion\n"
			+ "wait 20\ncall SpeedBtn.PotionStopState False\nwait 20\nshow PlayerManager.bPmSpeedPotion\ncall SpeedBtn.PotionStopState True\n"
			+ "wait 9\nshow PlayerManager.bPmSpeedPotion\nwait 2\nshow PlayerManager.bPmSpeedPotion"));
	}

	// An upgrade button at its cap is greyed whatever the gold.
	[Fact]
	public void UpgradeButtonAtItsCapIsGreyed()
	{
		Assert.Equal("False\nTrue", Run("{\"bPrologue\":true,\"lGold\":1000000000000,\"nBunnoTimeSecondLevel\":30}",
			"wait 3\ncall ReinforcePage.Active\nshow BunnoTimeUpBtn.LevelUpBtn.enabled\nshow PunchLevelUpBtn.LevelUpBtn.enabled"));
	}
}
