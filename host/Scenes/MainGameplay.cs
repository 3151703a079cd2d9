// The Main scene's gameplay objects: the object pools, the sprite and sound managers, the three potion buttons (the
// rage button with its pulsing background), the upgrade page (closed) with its six buttons, the popups (each hides
// itself once its instance is set) and the boss warning. Fields left empty here get the host's placeholders.
using UnityEngine;

partial class MainScene
{
	static partial void AddGameplay(SceneBuilder b)
	{
		b.Add<ObjectPoolManager>();
		b.Add<SpriteManager>();
		b.Add<UITextureSpriteManager>();
		b.Add<SoundManager>();

		GameObject potions = b.Add("PotionBtns");
		b.Add<SpeedBtn>(potions);
		b.Add<DropBtn>(potions);
		BunnoBtn bunno = b.Add<BunnoBtn>(potions);
		bunno.BunnoBackGround = b.Add("BunnoBackGround", bunno.gameObject, typeof(UISprite), typeof(BunnoBackGroundEffect));
		bunno.BunnoBackGround.SetActive(false);

		ReinforcePage reinforce = b.Add<ReinforcePage>();
		b.Add<PunchLevelUpBtn>(reinforce.gameObject);
		b.Add<AttackSpeedUpBtn>(reinforce.gameObject);
		b.Add<CriticalChanceUpBtn>(reinforce.gameObject);
		b.Add<CriticalRateUpBtn>(reinforce.gameObject);
		b.Add<BunnoCountUpBtn>(reinforce.gameObject);
		b.Add<BunnoTimeUpBtn>(reinforce.gameObject);
		reinforce.gameObject.SetActive(false);

		b.Add<SkinPieceRewardPage>();
		b.Add<RetryPop>();
		b.Add<ReviewPop>();
		b.Add<hotTimePopup>();
		b.Add<ChapterWarning>().gameObject.SetActive(false);
	}
}
