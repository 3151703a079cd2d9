/*
 * ShowRewardedAd remembers the requested reward and shows the rewarded placement if it is ready;
 * HandleShowResult then clears the blind and pays that reward for a finished ad, or shows the fail
 * message otherwise, as it does when no ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

// Rewarded video ads (Unity Ads): a finished ad pays its reward through FreeReward.
public class UnityAdsHelper : MonoBehaviour {
	public enum REWARDINDEX { E_FREE_RWARD, E_FREE_RED_POTION, E_FREE_BLUE_POTION, E_FREE_DROP_POTION }

	public static UnityAdsHelper instance;
	public string gameId;
	const string rewardedPlacementId = "rewardedVideo";
	/// <summary>
	/// One pending reward: a second request before an ad ends replaces it.
	/// </summary>
	REWARDINDEX rewardIndex;

	void Awake() {
		instance = this;
		Advertisement.Initialize(gameId);
	}

	public void ShowRewardedAd(REWARDINDEX index) {
		rewardIndex = index;
		if (Advertisement.IsReady(rewardedPlacementId)) {
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(rewardedPlacementId, options);
		} else {
			MessagePopup.instance.OnClickRewardFail();
		}
	}

	void HandleShowResult(ShowResult result) {
		if (result == ShowResult.Finished) {
			DataManager.Instance.BlindSetting(false);
			FreeReward.instance.RewardComplete(rewardIndex);
		} else {
			MessagePopup.instance.OnClickRewardFail();
		}
	}
}
