// The Main scene's objects for the buddies, the boss mode, the collection book, the achievements and the shop that the
// pages area does not hold: the boss-mode time bar starts active, as its Awake registers the instance that boss mode
// uses (the first enemy hides it); the collection book's equip label is the label of its equip button.
using UnityEngine;

partial class MainScene
{
	static partial void AddGameJobs(SceneBuilder b)
	{
		IllustratedBook book = (IllustratedBook)Object.FindObjectOfType(typeof(IllustratedBook), true);
		book.EquiptnLabel = book.EquipBtn.GetComponentInChildren<UILabel>(true);
		((BossTimeBar)Object.FindObjectOfType(typeof(BossTimeBar), true)).gameObject.SetActive(true);
	}
}
