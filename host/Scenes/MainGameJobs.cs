// The Main scene's objects for the buddies, the boss mode, the collection book, the achievements and the shop that the
// pages area does not hold: the boss-mode time bar starts active, as its Awake registers the instance that boss mode
// uses (the first enemy hides it; the prologue hides the menu bar that holds it); the collection book's equip label is
// the label of its equip button. DataManager's popups, which a tap on the play area closes (PlayerManager.Onclick), are
// those over play whose own close only hides them: the reward pages of the premium pack, the ad and the auto touch, the
// jewel popup (hot time, promotion, mail) and the review popup.
using UnityEngine;

partial class MainScene
{
	static partial void AddGameJobs(SceneBuilder b)
	{
		IllustratedBook book = (IllustratedBook)Object.FindObjectOfType(typeof(IllustratedBook), true);
		book.EquiptnLabel = book.EquipBtn.GetComponentInChildren<UILabel>(true);
		((BossTimeBar)Object.FindObjectOfType(typeof(BossTimeBar), true)).gameObject.SetActive(true);
		((DataManager)Object.FindObjectOfType(typeof(DataManager), true)).arPopup = System.Array.ConvertAll(new System.Type[] {
			typeof(PriminumSerRewardPage), typeof(ADRewardPage), typeof(AutoTouchBuyReward), typeof(hotTimePopup), typeof(ReviewPop) },
			t => ((Component)Object.FindObjectOfType(t, true)).gameObject);
	}
}
