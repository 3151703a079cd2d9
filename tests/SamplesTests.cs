using System;
using System.IO;
using Xunit;

// One test per sample job (27-30, 33) through its host scene; the samples report through their log, so it is kept.
public class SamplesTests
{
	static string log;

	static string Run(string scene, string commands)
	{
		var err = Console.Error;
		var sw = new StringWriter();
		Console.SetError(sw);
		try { return new Runner(scene, Path.Combine(Path.GetTempPath(), "punch-samples-" + Guid.NewGuid().ToString("N"))).Run(commands); }
		finally { Console.SetError(err); log = sw.ToString(); }
	}

	[Fact]
	public void MadSocialSamplePanelsLogInShareSendEventsAchievementsAndScores()
	{
		Assert.Equal("Player g00000000000000000001\n[fb_mobile_activate_app, fb_mobile_tutorial_completion  {\"fb_content_id\":\"tutorial_11234\",\"fb_success\":\"1\"}, "
			+ "fb_mobile_level_achieved  {\"fb_content_id\":\"id_testCharacter\",\"fb_level\":99}, fb_mobile_purchase 1000 KRW {\"mygame_packagename\":\"com.synorio.cartoon.item\"}]\n[[sssss, 5]]",
			Run("MadSocialSample", "wait 0.1\ncall MadSocialSample.onFbLogin\nwait 0.2\ncall MadSocialSample.onFbShare\ncall MadSocialSample.onFbEvent0\n"
				+ "call MadSocialSample.onFbEvent1\ncall MadSocialSample.onFbEvent2\ncall MadSocialSample.onGpgLogin\nwait 0.1\n"
				+ "call MadSocialSample.onGpgSendAchievement\ncall MadSocialSample.onGpgSendLeaderboard\nwait 0.1\ncall MadSocialSample.onGpgShowAchievement\n"
				+ "call MadSocialSample.onGpgShowLeaderboard\ncall MadSocialSample.onIOSGCLogin\ncall MadSocialSample.onIOSGCSendAchievement\n"
				+ "call MadSocialSample.onIOSGCSendLeaderboard\nwait 0.1\nshow MadFb._userDisplayName\nshow FB.LoggedEvents\nshow PlayGamesPlatform.Instance._scores"));
		foreach (var line in new[] { "onFbSharedResult : True", "Play Games achievements: sssss (unlocked)", "Play Games leaderboards: sssss 5",
			"onIOSGCLoginResult : True", "onIOSGCSendAchievementCallback : True", "onIOSGCSendLeaderboardCallback : True" })
			Assert.Contains(line, log);
	}
}
