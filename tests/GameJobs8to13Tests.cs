using System;
using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 8-13 (buddies, boss mode, collection book, achievements, shop) through the host's Main scene, from a save that
// has seen the prologue.
public class GameJobs8to13Tests
{
	static Runner Boot(string json)
	{
		var r = new Runner("Main", TestSetup.Save("{\"bPrologue\":true," + json + "}"));
		r.Start(TextWriter.Null);
		r.Execute("wait 3");
		return r;
	}

	static void Do(Runner r, string lines) { foreach (var line in lines.Split('\n')) r.Execute(line); }

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	// Job 8: buddy 1 unlocks at its punch level for free, levels up only with the gold its level costs, then throws
	// fists that hit the enemy.
	[Fact]
	public void GoldBuddyUnlocksLevelsUpWithGoldAndShoots()
	{
		var r = Boot("\"nPunchLevel\":100,\"nMaxPunchLevel\":100,\"lGold\":19999");
		var d = DataManager.Instance;
		var gold = GoldBuddyManager.instance;
		Assert.True(gold.buddy1Btn.enabled);
		Assert.False(gold.buddy2Btn.enabled);
		r.Execute("call GoldBuddyManager.OnClickBuddy1LevelUpBtn");
		Assert.Equal(1, d.nBuddy1Number);
		Assert.Equal(19999, d.lGold);
		Assert.True(gold.buddy1Obj.activeSelf);
		r.Execute("wait 0.3");
		Assert.False(gold.buddy1Btn.enabled);
		d.lGold = 20001;
		r.Execute("wait 0.3");
		Assert.True(gold.buddy1Btn.enabled);
		r.Execute("call GoldBuddyManager.OnClickBuddy1LevelUpBtn");
		Assert.Equal(2, d.nBuddy1Number);
		Assert.Equal(1, d.lGold);
		Assert.Equal(1000, gold.buddy1Obj.GetComponent<GoldBuddy>().lDamage);
		int kills = d.nEnemyKillCount;
		r.Execute("wait 10");
		Assert.True(d.nEnemyKillCount > kills);
	}

	// Job 9: a companion rented for jewels gives its bonus for its time, then leaves and its button shows the price
	// again; a companion dearer than the jewels left cannot be rented.
	[Fact]
	public void JewelBuddyIsRentedForItsTimeAndNeedsItsJewels()
	{
		var r = Boot("\"nJewel\":45");
		var d = DataManager.Instance;
		Func<int, bool> buyable = i => BuddyManager.instance.BuddyParents.transform.GetChild(i).GetComponentInChildren<UIButton>().isEnabled;
		r.Execute("call BuddyPage.OnClickBuddyPageBtn");
		Assert.True(buyable(0));
		r.Execute("call BuddyPage.OnClickBuddy1");
		Assert.Equal(5, d.nJewel);
		Assert.Equal(25, d.fAddBuddyAttackRate);
		Assert.False(buyable(0));
		Assert.False(buyable(1));
		r.Execute("wait 111");
		Assert.Equal(0, d.fAddBuddyAttackRate);
		Assert.False(BuddyManager.instance.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(BuddyPage.instance.BuyBtnLabel2.text.Replace("30", "40"), BuddyPage.instance.BuyBtnLabel1.text);
		Assert.False(buyable(0));
	}

	// Job 10: a mode locked by punch level stays shut and one dearer than the jewels brings the popup instead of a
	// fight (and counts no challenge); the free mode 1 runs its bosses: a kill pays its gold, the timer running out
	// brings the retry popup, retry fights the same boss again, giving up returns to the main mode.
	[Fact]
	public void BossModeRunsItsBossesAndChecksLockAndJewels()
	{
		var r = Boot("\"nJewel\":10,\"nPunchLevel\":300,\"nMaxPunchLevel\":20");
		var d = DataManager.Instance;
		r.Execute("call BossModePage.Active");
		r.Execute("wait 0.1");
		Assert.False(GameObject.Find("BossModeBtn3").GetComponent<UIButton>().isEnabled);
		var mode2 = Find<BossModeBtn>("BossModeBtn2");
		Assert.True(mode2.GetComponent<UIButton>().isEnabled);
		mode2.Click();
		Assert.True(mode2.textPopup.activeSelf);
		Assert.False(BossModePage.instance.gameObject.activeSelf);
		Assert.Equal(10, d.nJewel);
		Assert.Equal(0, d.nBossModechallengeCount);
		Assert.False(EnemyManager.Instance.bBossMode);

		r.Execute("call BossModePage.Active");
		r.Execute("wait 0.5");
		r.Execute("call BossModeBtn.Click");
		r.Execute("wait 1.5");
		r.Execute("tap");
		r.Execute("wait 1");
		Assert.True(d.arFirstBossMode[0]);
		Do(r, "tap 3\nwait 3\ntap 3\nwait 2");
		Assert.True(EnemyManager.Instance.bBossMode);
		r.Execute("tap 10");
		Assert.True(BossModeReward.instance.gameObject.activeSelf);
		Assert.Equal("X 400", BossModeReward.instance.GoldLabel.text);
		Assert.Equal(1, d.nBossModKillCount);
		Assert.Equal(d.arSkin[2], BossModeReward.instance.SkinSpriteObj.activeSelf);
		r.Execute("wait 6");
		Assert.Equal(400, d.lGold);
		Assert.False(RetryPop.instance.gameObject.activeSelf);
		r.Execute("wait 40");
		Assert.True(RetryPop.instance.gameObject.activeSelf);
		Assert.Empty(ObjectPoolManager.Instance.GetComponentsInChildren<Boss>());
		r.Execute("call RetryPop.OnClickRetryBtn");
		Assert.False(RetryPop.instance.gameObject.activeSelf);
		Assert.Equal(9000, ObjectPoolManager.Instance.GetComponentsInChildren<Boss>().Single().lHp);
		r.Execute("wait 2");
		r.Execute("call BossBtn.OnClickBossBtn");
		r.Execute("wait 2");
		r.Execute("tap");
		Assert.False(EnemyManager.Instance.bBossMode);
		Assert.False(RetryPop.instance.gameObject.activeSelf);
		Assert.Equal(1, d.nBossModechallengeCount);
	}

	// Job 11: an unowned skin cannot be equipped; an owned one is, its bonuses becoming DataManager's, and its piece
	// boxes light up to its pieces; an unlocked punch is equipped and becomes the player's, a locked one stays shut.
	// A save with a later skin equipped starts the player in it.
	[Fact]
	public void CollectionBookEquipsOwnedSkinsAndUnlockedPunches()
	{
		var skins = new bool[101]; skins[0] = skins[11] = true;
		var pieces = new int[101]; pieces[11] = 3; pieces[12] = 1;
		var r = Boot("\"arSkin\":" + System.Text.Json.JsonSerializer.Serialize(skins) + ",\"arCharacterSkinPiece\":" + System.Text.Json.JsonSerializer.Serialize(pieces) + ",\"nMaxPunchIndex\":2");
		var d = DataManager.Instance;
		var book = IllustratedBook.instance;
		Func<int, Color> box = i => book.SkinPieceBox[i].GetComponent<UISprite>().color;
		r.Execute("call IllustratedBook.OnClickIllustratedBookBtn");
		r.Execute("call IllustratedBook.UpdateSkinPiece 12");
		Assert.False(book.EquipBtn.GetComponent<UIButton>().isEnabled);
		Assert.True(book.SkinPieceBox[1].activeSelf);
		Assert.False(book.SkinPieceBox[2].activeSelf);
		Assert.Equal(Color.white, box(0));
		Assert.Equal(Color.black, box(1));
		r.Execute("call IllustratedBook.UpdateSkinPiece 11");
		Assert.True(book.EquipBtn.GetComponent<UIButton>().isEnabled);
		r.Execute("call IllustratedBook.OnClickEquipBtn");
		Assert.Equal(11, d.nCurrentCharacterSkinIndex);
		Assert.Equal(d.characterSkinSheet.dataArray[11].Attackrate, d.fAddAttackRate);
		Assert.Equal(d.GetLanguage(127), book.EquiptnLabel.text);

		Func<int, GameObject> punch = i => book.PunchParent.transform.GetChild(i).gameObject;
		Assert.False(punch(2).GetComponentInChildren<UIButton>().isEnabled);
		punch(1).GetComponentInChildren<PunchSkinBtn>().OnClickPunchSkinChangeBtn();
		Assert.Equal(2, d.nCurrentPunchIndex);
		Assert.Equal(d.characterSheet.dataArray[d.arPunchIndex[2]].Punchnameeng, ((Sprite)typeof(Player).GetField("PunchSprite", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(UnityEngine.Object.FindObjectOfType(typeof(Player)))).name);
		Assert.Equal(Color.green, punch(1).GetComponentInChildren<UIButton>().defaultColor);
		Assert.Equal(Color.white, punch(0).GetComponentInChildren<UIButton>().defaultColor);

		r.End();
		Boot("\"nCurrentCharacterSkinIndex\":60");
		Assert.True(PlayerManager.Instance.bInit);
		Assert.Equal("skin60_0", PlayerManager.Instance.currentObj.GetComponent<SpriteRenderer>().sprite.name);
	}

	// Job 12: the daily row pays 50 jewels once, 20 minutes of play pay 1; a tier reached pays 3 jewels and moves to
	// the next tier, which is not reached yet, so its claim button is off again.
	[Fact]
	public void AchievementsPayReachedRowsOnce()
	{
		var r = Boot("\"nJewel\":0,\"nBossModechallengeCount\":10");
		var d = DataManager.Instance;
		var page = AchievementsPage.instance;
		Func<int, UIButton> claim = i => page.ParentGrid.transform.GetChild(i).GetComponentInChildren<UIButton>();
		r.Execute("call AchievementsPage.OnClickAchievementsPageBtn");
		Assert.True(claim(0).enabled);
		Assert.True(claim(8).enabled);
		Assert.True(page.ExclamationMark.activeSelf);
		r.Execute("call AchievementsPage.OnClickJuwelBtn1");
		Assert.Equal(50, d.nJewel);
		Assert.False(d.bDaily);
		Assert.False(claim(0).enabled);
		Assert.False(claim(1).enabled);
		r.Execute("wait 1201");
		Assert.True(claim(1).enabled);
		r.Execute("call AchievementsPage.OnClickJuwelBtn2");
		Assert.Equal(51, d.nJewel);
		Assert.False(claim(1).enabled);
		r.Execute("call AchievementsPage.OnClickJuwelBtn9");
		Assert.Equal(54, d.nJewel);
		Assert.Equal(1, d.nBossModeChallengeCountIndex);
		Assert.False(claim(8).enabled);
		Assert.Equal("10 / 20", page.ParentGrid.transform.GetChild(8).GetComponentInChildren<UISlider>().GetComponentInChildren<UILabel>().text);
	}

	// Job 13: potions and the skin-piece draw cost jewels, and too few jewels bring the message popup instead; a jewel
	// pack is bought through the store, which answers unpaid: the failure popup, no jewels; restore gives nothing.
	[Fact]
	public void ShopSellsForJewelsAndAnUnpaidPackFails()
	{
		var r = Boot("\"nJewel\":170,\"nPunchLevel\":50");
		var d = DataManager.Instance;
		r.Execute("call Shop.OnClickShopPage");
		r.Execute("call Shop.OnClickPotionBuyBtn4");
		Assert.True(MessagePopup.instance.gameObject.activeSelf);
		Assert.Equal(d.GetLanguage(251), MessagePopup.instance.textLabel.text);
		Assert.Equal(170, d.nJewel);
		r.Execute("call MessagePopup.OnClickDisActiveBtn");
		int pieces = d.dicCharacterSkinPiece.Values.Sum();
		r.Execute("call Shop.OnClickSkinBuyBtn");
		Assert.Equal(20, d.nJewel);
		Assert.Equal(pieces + 1, d.dicCharacterSkinPiece.Values.Sum());
		r.Execute("wait 5");
		r.Execute("call Shop.OnClickSkinBuyBtn");
		Assert.True(MessagePopup.instance.gameObject.activeSelf);
		Assert.Equal(20, d.nJewel);
		int speed = d.nSpeedPotion;
		r.Execute("call Shop.OnClickPotionBuyBtn2");
		Assert.Equal(5, d.nJewel);
		Assert.Equal(speed + 1, d.nSpeedPotion);
		Assert.True(ShopRewardPage.instance.gameObject.activeSelf);
		r.Execute("call Shop.OnClickJewelBuyBtn1");
		r.Execute("wait 1");
		Assert.True(GPGSManager.instance.ResultBox.activeSelf);
		Assert.Equal(d.GetLanguage(429), GPGSManager.instance.TitleLabel.text);
		Assert.Equal(5, d.nJewel);
		r.Execute("call IAPMgr.restoreBtn");
		r.Execute("wait 1");
		Assert.False(d.restore);
		Assert.Equal(5, d.nJewel);
	}

	// A gold buddy at its last level cannot level up further, however much gold there is.
	[Fact]
	public void GoldBuddyStopsAtItsLastLevel()
	{
		Boot("\"nBuddy1Number\":50,\"lGold\":999999999999");
		Assert.Equal(GoldBuddyManager.instance.buddy1sheet.dataArray.Length - 1, GoldBuddyManager.instance.Buddy1Number);
		Assert.False(GoldBuddyManager.instance.buddy1Btn.enabled);
		Assert.Equal(Color.gray, GoldBuddyManager.instance.buddy1Btn.defaultColor);
	}

	// A skin of 11-20 is two pieces, as its two boxes in the collection book: the second piece drawn makes it owned.
	[Fact]
	public void SecondPieceOfASkinOf11To20MakesItOwned()
	{
		var pieces = new int[101]; pieces[12] = 1;
		var r = Boot("\"arCharacterSkinPiece\":" + System.Text.Json.JsonSerializer.Serialize(pieces));
		r.Execute("call SkinPieceRewardPage.OnClickSkinReward 12");
		Assert.Equal("2 / 2", SkinPieceRewardPage.instance.PieceLabel.text);
		Assert.True(DataManager.Instance.arSkin[12]);
	}

	// Job 8: the punch level-up that reaches buddy 1's level unlocks it at once, not at the next start.
	[Fact]
	public void PunchLevelUpUnlocksTheGoldBuddyOfThatLevel()
	{
		var r = Boot("\"nPunchLevel\":99,\"nMaxPunchLevel\":99,\"lGold\":99999999");
		Assert.False(GoldBuddyManager.instance.buddy1Btn.enabled);
		r.Execute("call PunchLevelUpBtn.OnClickPunchLevelUpBtn");
		Assert.True(GoldBuddyManager.instance.buddy1Btn.enabled);
		Assert.Equal(DataManager.Instance.GetLanguage(241), GoldBuddyManager.instance.buddy1BtnLabel.text);
	}

	// Job 12: the punch level, the punches opened and the skins owned that reach their rows' tiers make the rows
	// claimable at once: punch level 100 opens punch 2 (the 10th collected), then skin 12's last piece is the 5th skin.
	[Fact]
	public void ReachedPunchAndCollectionRowsTurnClaimableAtOnce()
	{
		var r = Boot("\"nPunchLevel\":99,\"nMaxPunchLevel\":99,\"nPunchLevelCountIndex\":5,\"nPunchCollectCount\":9,"
			+ "\"nSkinCollectCount\":4,\"lGold\":99999999");
		var d = DataManager.Instance;
		Func<int, UIButton> claim = i => AchievementsPage.instance.ParentGrid.transform.GetChild(i).GetComponentInChildren<UIButton>();
		r.Execute("call AchievementsPage.OnClickAchievementsPageBtn");
		Assert.False(claim(4).enabled || claim(9).enabled || claim(10).enabled);
		r.Execute("call PunchLevelUpBtn.OnClickPunchLevelUpBtn");
		Assert.True(claim(4).enabled);
		Assert.True(claim(9).enabled);
		for (int i = 0; i < d.characterSkinSheet.dataArray[12].Piece; i++)
			r.Execute("call SkinPieceRewardPage.OnClickSkinReward 12");
		Assert.Equal(5, d.nSkinCollectCount);
		Assert.True(claim(10).enabled);
	}
}
