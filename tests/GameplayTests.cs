using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	// A fresh save folder holding the given saved values (JSON of Easy Save 2's File.txt).
	static string Save(string json)
	{
		var dir = Path.Combine(Path.GetTempPath(), "punch-gameplay-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "File.txt"), json);
		return dir;
	}

	static string Run(string json, string commands)
	{
		return new Runner("Main", Save(json)).Run(commands);
	}

	[Scene("GameplayPool")]
	static void PoolScene(SceneBuilder b)
	{
		b.Add<DataManager>();
		b.Add<ObjectPoolManager>();
	}

	// Get hands out an active copy and Free takes it back; a copy freed twice (a punch can be) is still handed out
	// once only, and a pool that runs out makes more. Every copy was enabled once on creation, so a tutorial board
	// plays its entrance on its first Get.
	[Fact]
	public void PoolHandsOutAndTakesBackEachCopyOnce()
	{
		var r = new Runner("GameplayPool", Save("{}"));
		r.Start(TextWriter.Null);
		r.Execute("wait 0.1");
		var pool = ObjectPoolManager.Instance;
		Assert.True(pool.bInit);
		GameObject text = pool.Get("DamageText");
		Assert.True(text.activeSelf);
		pool.Free(text);
		pool.Free(text);
		Assert.False(text.activeSelf);
		var handed = new HashSet<GameObject>();
		for (int i = 0; i < 100; i++) Assert.True(handed.Add(pool.Get("DamageText")));
		Assert.Contains(text, handed);
		Assert.Equal(new Vector3(12f, 5f, 1f), pool.Get("Enemy99").transform.position);
		r.End();
	}

	// Punches kill the stage enemy (started here, whatever the boot did): its gold (2 coins of 1 in chapter 1) is
	// paid when the coins vanish, the kill is counted, the stage goes up; the kill at stage 9 brings the chapter boss,
	// whose kill opens the next chapter.
	[Fact]
	public void KillPaysGoldAndAdvancesTheStage()
	{
		Assert.Equal("2\n2\n1\nko:Stage 2 /10", Run("{\"bPrologue\":true}",
			"wait 3\ncall StageManager.StartChapter False\nwait 1\ntap 15\nwait 2\nshow DataManager.lGold\nshow DataManager.nStage\nshow DataManager.nEnemyKillCount\nshow StageManager.ChapterLabel"));
		Assert.Equal("10\nactive\n2\ninactive", Run("{\"bPrologue\":true,\"nStage\":9,\"nPunchLevel\":30}",
			"wait 3\ncall StageManager.StartChapter False\nwait 1\ntap 2\nwait 1.5\nshow DataManager.nStage\nshow EnemyManager.BossTimeSlider.gameObject\n"
			+ "wait 1\ntap 10\nwait 1\nshow DataManager.nChapter\nshow BossBtn.gameObject"));
	}

	// A speed potion is taken once (a second use while it runs is refused) and its effect runs for 30 s of unpaused
	// time: PotionStopState(false) holds it, then it ends. Rage ends with its time (5 s at level 0) and empties the
	// gauge. Chapter 1000's enemy outlasts the punches, so no boss stops the potions.
	[Fact]
	public void PotionAndRageEffectsStartAndEndWithTheirTime()
	{
		Assert.Equal("True\n1\nTrue\nTrue\nFalse\nactive\ninactive\n0 / 100", Run("{\"bPrologue\":true,\"nChapter\":1000,\"nSpeedPotion\":2}",
			"wait 3\ncall SpeedBtn.OnClickSpeedBtn\ncall SpeedBtn.OnClickSpeedBtn\nshow PlayerManager.bPmSpeedPotion\nshow DataManager.nSpeedPotion\n"
			+ "wait 20\ncall SpeedBtn.PotionStopState False\nwait 20\nshow PlayerManager.bPmSpeedPotion\ncall SpeedBtn.PotionStopState True\n"
			+ "wait 9\nshow PlayerManager.bPmSpeedPotion\nwait 2\nshow PlayerManager.bPmSpeedPotion\n"
			+ "call BunnoBtn.ActiveBunno\nshow BunnoBtn.BunnoBackGround\nwait 5.2\nshow BunnoBtn.BunnoBackGround\nshow PlayerManager.bunnoLabel"));
	}

	// An upgrade button follows gold and cap: enabled when the gold covers the cost, paid and greyed once the gold is
	// spent; at its cap greyed whatever the gold.
	[Fact]
	public void UpgradeButtonFollowsGoldAndCap()
	{
		Assert.Equal("True\n2\nFalse", Run("{\"bPrologue\":true,\"lGold\":3}",
			"wait 3\ncall ReinforcePage.Active\nshow PunchLevelUpBtn.LevelUpBtn.enabled\ncall PunchLevelUpBtn.OnClickPunchLevelUpBtn\nwait 1.1\n"
			+ "show DataManager.GetPunchLevel()\nshow PunchLevelUpBtn.LevelUpBtn.enabled"));
		Assert.Equal("False\nTrue", Run("{\"bPrologue\":true,\"lGold\":1000000000000,\"nBunnoTimeSecondLevel\":30}",
			"wait 3\ncall ReinforcePage.Active\nshow BunnoTimeUpBtn.LevelUpBtn.enabled\nshow PunchLevelUpBtn.LevelUpBtn.enabled"));
	}
}
