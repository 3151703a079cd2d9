using System;
using System.IO;
using Xunit;

public class DataManagerTests
{
	static string NewFolder() { return Path.Combine(Path.GetTempPath(), "punch-data-" + Guid.NewGuid().ToString("N")); }

	static DataManager Load(string folder)
	{
		new Runner("Main", folder).Start(new StringWriter());
		return DataManager.Instance;
	}

	// The attack speed button pays the level's cost and raises the level; it refuses when the gold is short and at the cap.
	[Fact]
	public void LevelUpPaysItsCostAndRefusesShortGoldAndTheCap()
	{
		var r = new Runner("Main", NewFolder());
		r.Start(new StringWriter());
		var d = DataManager.Instance;
		d.lGold = 1000;
		long cost = d.GetSpeedLevelUpCost();
		r.Execute("call AttackSpeedUpBtn.OnClickSpeedLevelUpBtn");
		Assert.Equal(1, d.GetAttackSpeedLevel());
		Assert.Equal(1000 - cost, d.lGold);

		d.lGold = d.GetSpeedLevelUpCost() - 1;
		r.Execute("call AttackSpeedUpBtn.OnClickSpeedLevelUpBtn");
		Assert.Equal(1, d.GetAttackSpeedLevel());

		d.SetAttackSeedLevel(100);
		d.lGold = 1000000000;
		r.Execute("call AttackSpeedUpBtn.OnClickSpeedLevelUpBtn");
		Assert.Equal(100, d.GetAttackSpeedLevel());
		Assert.Equal(1000000000, d.lGold);
	}

	// What was saved comes back in a new DataManager loaded from the same folder; a new folder starts from the starting values.
	[Fact]
	public void SavedValuesComeBackAfterARestart()
	{
		string folder = NewFolder();
		var d = Load(folder);
		Assert.Equal(1, d.GetPunchLevel());
		d.lGold = 3;
		d.PunchLevelUp();
		d.AddJewel(7);
		d.arFirstBossMode[3] = true;
		d.SaveData(d.arFirstBossMode, "arFirstBossMode");

		d = Load(folder);
		Assert.Equal(2, d.GetPunchLevel());
		Assert.Equal(0, d.lGold);
		Assert.Equal(7, d.nJewel);
		Assert.True(d.arFirstBossMode[3]);
	}

	[Fact]
	public void GetLanguageReadsTheColumnOfTheSavedLanguage()
	{
		string folder = NewFolder();
		Environment.SetEnvironmentVariable("PUNCH_DATA", folder);
		ES2.Save(DataManager.ELANGUAGE.E_JP, "File.txt?tag=languageType");
		var d = Load(folder);
		Assert.Equal("ja:Close", d.GetLanguage(214));
		d.languageType = DataManager.ELANGUAGE.E_ENG;
		Assert.Equal("Close", d.GetLanguage(214));
	}

	// The daily reward becomes ready on a day other than the one it was last taken on, not again on the same day.
	[Fact]
	public void ANewDaySetsTheDailyFlag()
	{
		string folder = NewFolder();
		Environment.SetEnvironmentVariable("PUNCH_DATA", folder);
		ES2.Save(new[] { "2000", "20000101" }, "File.txt?tag=DayDataString");
		Assert.True(Load(folder).bDaily);

		ES2.Save(false, "File.txt?tag=bDaily");
		ES2.Save(new[] { "", DateTime.Now.ToString("yyyyMMdd") }, "File.txt?tag=DayDataString");
		Assert.False(Load(folder).bDaily);
	}
}
