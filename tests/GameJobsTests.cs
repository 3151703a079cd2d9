using System;
using System.IO;
using Xunit;

// The game's jobs (shared/JOBS.md 1-26) through the host's Main scene, one short test each, grouped by area.
public class GameJobsTests
{
	static string NewSave() { return Path.Combine(Path.GetTempPath(), "punch-jobs-" + Guid.NewGuid().ToString("N")); }

	// Runs the Main scene on the save folder; setup changes the loaded save before the first frame. Returns what
	// `show` printed, one line each.
	static string[] Play(string commands, string save = null, Action<DataManager> setup = null)
	{
		var r = new Runner("Main", save ?? NewSave());
		var output = new StringWriter();
		r.Start(output);
		if (setup != null) setup(DataManager.Instance);
		foreach (string line in commands.Split('\n')) r.Execute(line);
		r.End();
		return output.ToString().TrimEnd('\n').Split('\n');
	}

	// A save past the prologue, at chapter 1 stage 1.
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
		string save = NewSave();
		Assert.Equal(new[] { "inactive", "True", "active", "False" },
			Play("wait 3\nshow GameManager.title\nshow GameManager.bInit\nshow StageManager.PrologueTextBox\nshow DataManager.bPrologue", save));
		Play(Prologue + "call StageManager.ClosePrologueEndpopup\ntap 30\nwait 2", save);
		string[] resumed = Play("wait 3\nshow DataManager.bPrologue\nshow StageManager.PrologueTextBox\nshow StageManager.ChapterLabel\nshow DataManager.lGold", save);
		Assert.Equal(new[] { "True", "inactive" }, resumed[..2]);
		Assert.NotEqual("ko:Stage 1 /10", resumed[2]);
		Assert.True(long.Parse(resumed[3]) > 0);
	}

	// Job 2: typed lines advanced by taps, three boards punched down, an upgrade, the end popup; closing it saves the
	// prologue as seen, gives 30 speed potions and starts chapter 1.
	[Fact]
	public void PrologueEndsWithItsPopupAndThirtySpeedPotions()
	{
		Assert.Equal(new[] { "active", "True", "30", "ko:Stage 1 /10" },
			Play(Prologue + "show StageManager.PrologueEndPopup\ncall StageManager.ClosePrologueEndpopup\nshow DataManager.bPrologue\n"
				+ "show DataManager.nSpeedPotion\nshow StageManager.ChapterLabel"));
	}
}
