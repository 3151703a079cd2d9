// The Main scene's managers and pages from the first commit: GameManager with exactly the four children whose
// Init() its boot count waits for, then the pages, popups, buttons, toggles and buddies, each with the children
// and arrays its code looks up by index or name. Fields left empty here get the host's placeholders.
using System;
using UnityEngine;

partial class MainScene
{
	static partial void AddPages(SceneBuilder b)
	{
		// The stage boss's button comes before GameManager, so that its Init waits a frame and sets the button after
		// the time bar's OnEnable (which puts it in its give-up state) has run.
		GameObject ui = b.Add("UI");
		GameObject bossBtn = b.Add("BossBtn", ui, typeof(UIButton), typeof(BossBtn));
		b.Add<UILabel>(bossBtn, "Label");

		// GameManager: its children are exactly StageManager, EnemyManager, PlayerManager and IAPMgr.
		GameObject gmObj = b.Add("GameManager");
		StageManager stage = b.Add<StageManager>(gmObj, "StageManager");
		EnemyManager enemy = b.Add<EnemyManager>(gmObj, "EnemyManager");
		b.Add<PlayerManager>(gmObj, "PlayerManager");
		b.Add<IAPMgr>(gmObj, "IAPMgr");
		GameManager gm = gmObj.AddComponent<GameManager>();
		gm.title = b.Add("Title");
		gm.LoadingObj = Off(b.Add("Loading", typeof(UISprite)));

		// HUD and prologue objects of StageManager.
		stage.StageLabel = b.Add<UILabel>(ui, "StageLabel");
		stage.ChapterLabel = b.Add<UILabel>(ui, "ChapterLabel");
		stage.PrologueBlackPanel = Off(b.Add("PrologueBlackPanel", ui));
		stage.PrologueTextBox = Off(b.Add("PrologueTextBox", ui));
		stage.PrologueEndPopup = Off(b.Add("PrologueEndPopup", ui));
		b.Add<UILabel>(stage.PrologueEndPopup, "Text");
		b.Add("CloseBtn", stage.PrologueEndPopup, typeof(UIButton), typeof(UILabel));
		stage.CheckIcon = Off(b.Add("CheckIcon", ui, typeof(CheckIcon)));
		GameObject menu = b.Add("MenuBar", ui);
		GameObject bossModeMenu = b.Add("BossModeMenuBtn", ui, typeof(UISprite), typeof(BossmodeMark));
		b.Add("Btn", bossModeMenu, typeof(UIButton));
		bossModeMenu.GetComponent<BossmodeMark>().Mark = Off(b.Add("Mark", bossModeMenu));
		GameObject reinforceMenu = b.Add("ReinforceMenuBtn", ui, typeof(UISprite), typeof(UIButton));
		stage.arPrologueDisableSetting = new GameObject[] { menu, bossModeMenu, reinforceMenu };
		stage.BossmodeBtnPosObj = bossModeMenu;
		stage.ReinforceBtnPosObj = reinforceMenu;
		stage.skinCompletePopup = Off(b.Add("SkinCompletePopup", ui));
		GameObject skinCompleteBox = b.Add("Box", stage.skinCompletePopup);
		for (int i = 0; i < 3; i++) b.Add("Item" + i, skinCompleteBox);
		stage.textureObjL = Off(b.Add("TextureL", ui, typeof(UITexture)));
		stage.textureObjR = Off(b.Add("TextureR", ui, typeof(UITexture)));

		// The stage boss: its timer bar (on the menu bar, which the prologue hides), and the labels EnemyManager hides in boss mode.
		enemy.bossBtn = bossBtn;
		enemy.BossTimeSlider = Off(b.Add("BossTimeBar", menu, typeof(UISlider), typeof(BossTimeBar))).GetComponent<UISlider>();
		enemy.WarningObject = ((ChapterWarning)UnityEngine.Object.FindObjectOfType(typeof(ChapterWarning), true)).gameObject;
		enemy.ChapterLabel = stage.ChapterLabel.gameObject;
		enemy.StageLabel = stage.StageLabel.gameObject;

		// Toggles: auto attack and auto potion.
		stage.AutoBtnPos = b.Add("AutoClickToggle", ui, typeof(UIToggle), typeof(AutoClickToggle));
		stage.AutoBtnPos.GetComponent<UIToggle>().onChange.Add(new EventDelegate(stage.AutoBtnPos.GetComponent<AutoClickToggle>(), "OnChangeToggle"));
		GameObject autoPotion = b.Add("AutoPotionToggle", ui, typeof(UIToggle), typeof(AutoPotionToggle));
		autoPotion.GetComponent<UIToggle>().onChange.Add(new EventDelegate(autoPotion.GetComponent<AutoPotionToggle>(), "OnChangeToggle"));
		// The play area: a button under the taps (the host's `tap` clicks it), wired to PlayerManager.Onclick.
		b.Add("TouchArea", ui, typeof(UIButton)).GetComponent<UIButton>().onClick.Add(new EventDelegate(gmObj.GetComponentInChildren<PlayerManager>(), "Onclick"));

		// Home page: the menu entries (11, each with a label), the sound and music toggles (child 1 a sprite).
		HomePage home = b.Add<HomePage>(ui, "HomePage");
		home.HomePagePanel = Off(b.Add("HomePagePanel", home.gameObject));
		home.parent = b.Add("Entries", home.gameObject);
		for (int i = 0; i < 11; i++) b.Add<UILabel>(b.Add("Entry" + i, home.parent), "Label");
		home.MainBGObj = b.Add("MainBG", home.gameObject);
		home.SoundObj = b.Add("Sound", home.gameObject);
		foreach (GameObject toggle in new GameObject[] { home.MainBGObj, home.SoundObj }) {
			b.Add("Bg", toggle, typeof(UISprite));
			b.Add("Check", toggle, typeof(UISprite));
		}
		foreach (string name in new string[] { "CouponObj", "CreditObj", "PotionSettingObj", "LanguageBtn", "RestartBox" })
			typeof(HomePage).GetField(name).SetValue(home, Off(b.Add(name, home.gameObject)));
		Off(b.Add("ExitPopup", ui, typeof(ExitPopup)));

		// Shop and its reward pages.
		Shop shop = b.Add<Shop>(ui, "Shop");
		shop.ShopPage = Off(b.Add("ShopPage", shop.gameObject));
		b.Add("ShopRewardPage", ui, typeof(ShopRewardPage));
		b.Add("PriminumSerRewardPage", ui, typeof(PriminumSerRewardPage));
		b.Add("ADRewardPage", ui, typeof(ADRewardPage));
		b.Add("AutoTouchBuyReward", ui, typeof(AutoTouchBuyReward));
		b.Add("Hideobject", ui, typeof(Hideobject));
		b.Add("MessagePopup", ui, typeof(MessagePopup));
		b.Add("BossModeReward", ui, typeof(BossModeReward));
		b.Add<RalvarenTest>();

		// Achievements: 12 rows, each title, description, claim button with its label, slider with its label.
		AchievementsPage achieve = b.Add<AchievementsPage>(ui, "AchievementsPage");
		achieve.AchievementsPanel = Off(b.Add("AchievementsPanel", achieve.gameObject));
		achieve.ParentGrid = b.Add("Grid", achieve.gameObject);
		for (int i = 0; i < 12; i++) {
			GameObject row = b.Add("Row" + i, achieve.ParentGrid);
			b.Add<UILabel>(row, "Title");
			b.Add<UILabel>(row, "Content");
			b.Add<UILabel>(b.Add("Btn", row, typeof(UIButton)), "Label");
			b.Add<UILabel>(b.Add("Slider", row, typeof(UISlider)), "Label");
		}

		// Collection book: punch cells (texture, name, button) and ten skin grids of ten cells (texture first); the buttons
		// are named with the punch or skin they open (IllustratedBook.Init numbers the skin grids from firstSkin).
		IllustratedBook book = b.Add<IllustratedBook>(ui, "IllustratedBook");
		book.IllustratedBookPage = Off(b.Add("IllustratedBookPage", book.gameObject));
		book.PunchParent = b.Add("PunchGrid", book.gameObject);
		for (int i = 0; i < PgPunchCount; i++) {
			GameObject cell = b.Add("Punch" + (i + 1), book.PunchParent);
			b.Add("Texture", cell, typeof(UITexture));
			b.Add("Name", cell, typeof(UILabel));
			b.Add("PunchBtn" + (i + 1), cell, typeof(UIButton), typeof(PunchSkinBtn));
		}
		string[] grids = { "SkinNoviceParent", "SkinUsableParent", "SkinRareParent", "SkinUniqueParent", "SkinLegendParent",
				"SkinAddParent1", "SkinAddParent2", "SkinAddParent3", "SkinAddParent4", "SkinAddParent5" };
		int[] firstSkin = { 1, 11, 21, 31, 41, 71, 51, 61, 81, 91 };
		for (int g = 0; g < grids.Length; g++) {
			GameObject grid = b.Add(grids[g], book.gameObject);
			for (int i = 0; i < 10; i++) {
				GameObject cell = b.Add("Skin" + i, grid);
				b.Add("Texture", cell, typeof(UITexture));
				b.Add("SkinBtn" + (firstSkin[g] + i), cell, typeof(UIButton), typeof(CharacterSkinBtn));
			}
			typeof(IllustratedBook).GetField(grids[g]).SetValue(book, grid);
		}
		book.SkinPieceBox = new GameObject[5];
		for (int i = 0; i < 5; i++) book.SkinPieceBox[i] = b.Add("PieceBox" + i, book.gameObject, typeof(UISprite));
		book.EquipBtn = b.Add("EquipBtn", book.gameObject, typeof(UIButton));
		b.Add<UILabel>(book.EquipBtn, "Label");

		// Buddies: the jewel buddy page and its four companions, the two gold buddies.
		BuddyPage buddyPage = b.Add<BuddyPage>(ui, "BuddyPage");
		buddyPage.BuddyPagePanel = Off(b.Add("BuddyPagePanel", buddyPage.gameObject));
		GameObject buddies = b.Add("Buddies");
		BuddyManager buddyManager = buddies.AddComponent<BuddyManager>();
		buddyManager.BuddyParents = b.Add("BuddyButtons", buddyPage.gameObject);
		for (int i = 0; i < 4; i++) {
			UILabel price = b.Add<UILabel>(b.Add("Btn", b.Add("Buddy" + (i + 1), buddyManager.BuddyParents), typeof(UIButton)), "Label");
			typeof(BuddyPage).GetField("BuyBtnLabel" + (i + 1)).SetValue(buddyPage, price);
			Off(b.Add("FreeBuddy" + (i + 1), buddies, typeof(SpriteRenderer), typeof(FreeBuddy))).GetComponent<FreeBuddy>().nBuddyNumber = i + 1;
		}
		GoldBuddyManager gold = b.Add<GoldBuddyManager>(ui, "GoldBuddyManager");
		gold.buddy1UIObj = b.Add("GoldBuddy1UI", gold.gameObject, typeof(UITexture), typeof(UIButton));
		gold.buddy2UIObj = b.Add("GoldBuddy2UI", gold.gameObject, typeof(UITexture), typeof(UIButton));
		gold.buddy1Obj = Off(b.Add("GoldBuddy1", typeof(SpriteRenderer), typeof(GoldBuddy)));
		gold.buddy2Obj = Off(b.Add("GoldBuddy2", typeof(SpriteRenderer), typeof(GoldBuddy)));

		// Boss mode: the page (hidden until opened) with its buttons 1-20, named with their index.
		GameObject bossModePage = Off(b.Add("BossModePage", ui, typeof(BossModePage)));
		for (int i = 1; i <= 20; i++) b.Add("BossModeBtn" + i, bossModePage, typeof(UIButton), typeof(BossModeBtn));

		// Free reward ladder: its own button, the nine list rows (two labels and a texture).
		FreeReward free = b.Add("FreeReward", ui, typeof(UIButton), typeof(FreeReward)).GetComponent<FreeReward>();
		free.ADPage = Off(b.Add("ADPage", ui));
		free.ListParent = b.Add("RewardList", free.gameObject);
		for (int i = 0; i < 9; i++) {
			GameObject row = b.Add("Step" + (i + 1), free.ListParent);
			b.Add("Step", row, typeof(UILabel));
			b.Add("Count", row, typeof(UILabel));
			b.Add("Icon", row, typeof(UITexture));
		}

		// Fairy: a tappable texture that moves between the positions of its Parents' children; until its first flight it
		// waits where it waits between flights (off screen, its collider off, as ClickFairy leaves it).
		Fairy fairy = b.Add("Fairy", ui, typeof(UITexture), typeof(BoxCollider), typeof(Fairy)).GetComponent<Fairy>();
		fairy.transform.localPosition = new Vector3(0, 1000, 0);
		fairy.GetComponent<BoxCollider>().enabled = false;
		fairy.Parents = b.Add("FairyPositions", ui).transform;
		for (int i = 0; i < 4; i++) b.Add("Pos" + i, fairy.Parents.gameObject).transform.localPosition = new Vector3(-300 + 200 * i, 200, 0);
	}

	// Punch cells in the collection book: one per punch slot of DataManager.arPunchIndex.
	const int PgPunchCount = 16;

	// The object, made inactive.
	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}
}
