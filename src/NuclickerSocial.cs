/*
 * Passes each call straight on to the MadGpg singleton, so sign-in, the user id and achievements
 * all go through one object; it keeps no state besides its own instance, created on first use.
 */
using UnityEngine;
using Mad;

// The game's social facade over Mad.MadGpg: Google sign-in, the player id, achievements.
public class NuclickerSocial {
	static NuclickerSocial _instance;

	public static NuclickerSocial instance {
		get {
			if (_instance == null) {
				_instance = new NuclickerSocial();
			}
			return _instance;
		}
	}

	public string getGpgUserId() {
		return MadGpg.instance.getUserId();
	}

	public void onGpgLogin(MadSocialInterface.LoginDelegte loginDelegate) {
		MadGpg.instance.login(loginDelegate);
	}

	/// <summary>
	/// Always passes 1 and null as the last two arguments.
	/// </summary>
	public void onSendAchievement(string achievementName, string achievementId) {
		MadGpg.instance.sendAchievement(achievementName, achievementId, 1, null);
	}

	public void onShowAchievementUi() {
		MadGpg.instance.showAchievementUi();
	}
}
