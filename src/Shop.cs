/*
 * Runs the shop page. Once the data manager reports ready, it fills the shop's labels from the
 * language table and from the IAP manager's localized prices, and it handles each buy button.
 * Items priced in jewels (potions and random skin pieces) are paid from
 * DataManager.Instance.nJewel at once: the balance is cut, saved and shown before the item is
 * granted. Real-money items go through IAPMgr.instance.clickBuyIAP with a callback that takes a
 * success flag. On success the callback adds to a spend total, grants the goods, saves and opens a
 * reward page; on failure it shows a shared error box. One-time bundles grey out and disable their
 * buttons after purchase.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using JsonFx.Json;
using UnityEngine.Networking;									//UnityWebRequest
using UnityEngine.Purchasing;
using DG.Tweening;

public class Shop : MonoBehaviour
{
	/// <summary>
	/// Set at the very start of Init, which runs inside Awake up to its first yield, so other
	/// components can reach the shop before the data manager is ready.
	/// </summary>
	public static Shop instance;
	
	public GameObject ShopPage;

	//Jewel
	public UILabel jewelLabel1;
	public UILabel jewelLabel2;
	public UILabel jewelLabel3;
	public UILabel jewelLabel4;
	public UILabel jewelLabel5;
	public UILabel jewelLabel6;
	/// <summary>
	/// These six button labels show store prices, read from the metadata of products jewel1 to
	/// jewel6 rather than from the language table.
	/// </summary>
	public UILabel jewelBtnLabel1;
	public UILabel jewelBtnLabel2;
	public UILabel jewelBtnLabel3;
	public UILabel jewelBtnLabel4;
	public UILabel jewelBtnLabel5;
	public UILabel jewelBtnLabel6;

	//Potion
	public UILabel PotionLabel1;
	public UILabel PotionLabel2;
	public UILabel PotionLabel3;
	public UILabel PotionLabel4;
	public UILabel PotionLabel5;
	public UILabel PotionLabel6;

	/// <summary>
	/// Pairs 2 and 3 and pairs 5 and 6 share one language entry each, matching the pairs that cost
	/// the same jewels in OnClickPotionBuyBtn2 and 3 (15) and 5 and 6 (150).
	/// </summary>
	public UILabel PotionBtnLabel1;
	public UILabel PotionBtnLabel2;
	public UILabel PotionBtnLabel3;
	public UILabel PotionBtnLabel4;
	public UILabel PotionBtnLabel5;
	public UILabel PotionBtnLabel6;

	public UILabel ShopPageLabel;
	public UILabel JuwelLabel;
	public UILabel PotionLabel;
	public UILabel SkinPieceLabel;
	public UILabel PrimiumLabel;

	public UILabel SkinPieceLabel1;
	public UILabel SkinPieceLabel2;
	public UILabel SkinPieceLabel3;
	public UILabel SkinPieceLabel4;

	/// <summary>
	/// Labels 1 and 2 take language text, while label 3 holds the localized price of product skin2.
	/// </summary>
	public UILabel SkinSetLabel1;
	public UILabel SkinSetLabel2;
	public UILabel SkinSetLabel3;

	/// <summary>
	/// Labels 6 and 9 hold the localized prices of superset1 and superset2; the other seven take
	/// language text.
	/// </summary>
	public UILabel PrimiumLabel1;
	public UILabel PrimiumLabel2;
	public UILabel PrimiumLabel3;
	public UILabel PrimiumLabel4;
	public UILabel PrimiumLabel5;
	public UILabel PrimiumLabel6;
	public UILabel PrimiumLabel7;
	public UILabel PrimiumLabel8;
	public UILabel PrimiumLabel9;

	/// <summary>
	/// These bundle buttons are disabled and tinted gray by the DisActive methods once their
	/// purchase succeeds.
	/// </summary>
	public UIButton spesialSetBtn;
	public UIButton AutoTouchBtn;
	public UIButton SuperSetBtn1;
	public UIButton SuperSetBtn2;

	public UILabel WarringLabel;
	/// <summary>
	/// Both balance labels are written together by UpdateShopJewelLabel with the same value.
	/// </summary>
	public UILabel JewelLabel;
	public UILabel BuddyjewelLabel;

	public ReceiptVerificationResponse receiptVerificationResponse;

	public string producdID;

	public void Awake ()
	{
		// Starting Init here runs its first statements, including setting instance, before Awake
		// goes on to create the response object.
		StartCoroutine (Init ());

		receiptVerificationResponse = new ReceiptVerificationResponse ();
	}
	
	void Start ()
	{
	}

	IEnumerator Init ()
	{
		instance = this;

		// Two waits, checked at each frame end: first for the manager object to exist, then for
		// its bReady flag. Every label write below depends on both, because GetLanguage and the
		// IAP data are read through that manager.
		while (DataManager.Instance == null) {
			yield return new WaitForEndOfFrame ();
		}
		while ( !(DataManager.Instance.bReady) ) {
			yield return new WaitForEndOfFrame ();
		}

		// One metaData variable is reused for each product in turn; each localizedPriceString is
		// copied into its label right after the lookup.
		ProductMetadata metaData = IAPMgr.instance.getIAPProductMetadata ("jewel1");
		jewelLabel1.text = DataManager.Instance.GetLanguage (103);	//"TITLE_SHOP1_1";
		jewelLabel2.text = DataManager.Instance.GetLanguage (104);	//"TITLE_SHOP1_2";
		jewelLabel3.text = DataManager.Instance.GetLanguage (105);	//"TITLE_SHOP1_3";
		jewelLabel4.text = DataManager.Instance.GetLanguage (106);	//"TITLE_SHOP1_4";
		jewelLabel5.text = DataManager.Instance.GetLanguage (107);	//"TITLE_SHOP1_5";
		jewelLabel6.text = DataManager.Instance.GetLanguage (108);	//"TITLE_SHOP1_6";
		jewelBtnLabel1.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel2");
		jewelBtnLabel2.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel3");
		jewelBtnLabel3.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel4");
		jewelBtnLabel4.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel5");
		jewelBtnLabel5.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel6");
		jewelBtnLabel6.text = metaData.localizedPriceString;

		PotionLabel1.text = DataManager.Instance.GetLanguage (115);	//"TITLE_SHOP2_1";
		PotionLabel2.text = DataManager.Instance.GetLanguage (116);	//"TITLE_SHOP2_2";
		PotionLabel3.text = DataManager.Instance.GetLanguage (117);	//"TITLE_SHOP2_3";
		PotionLabel4.text = DataManager.Instance.GetLanguage (118);	//"TITLE_SHOP2_4";
		PotionLabel5.text = DataManager.Instance.GetLanguage (119);	//"TITLE_SHOP2_5";
		PotionLabel6.text = DataManager.Instance.GetLanguage (120);	//"TITLE_SHOP2_6";

		PotionBtnLabel1.text = DataManager.Instance.GetLanguage (121);	//"TITLE_SHOP_POTION_BUYBTN1";
		PotionBtnLabel2.text = DataManager.Instance.GetLanguage (122);	//"TITLE_SHOP_POTION_BUYBTN2";
		PotionBtnLabel3.text = DataManager.Instance.GetLanguage (122);	//"TITLE_SHOP_POTION_BUYBTN2";
		PotionBtnLabel4.text = DataManager.Instance.GetLanguage (123);	//"TITLE_SHOP_POTION_BUYBTN3";
		PotionBtnLabel5.text = DataManager.Instance.GetLanguage (124);	//"TITLE_SHOP_POTION_BUYBTN4";
		PotionBtnLabel6.text = DataManager.Instance.GetLanguage (124);	//"TITLE_SHOP_POTION_BUYBTN4";

		ShopPageLabel.text = DataManager.Instance.GetLanguage (153);	//"TITLE_SHOPLABEL1";
		JuwelLabel.text = DataManager.Instance.GetLanguage (154);		//"TITLE_SHOPLABEL2";
		PotionLabel.text = DataManager.Instance.GetLanguage (155);		//"TITLE_SHOPLABEL3";
		SkinPieceLabel.text = DataManager.Instance.GetLanguage (156);	//"TITLE_SHOPLABEL4";
		PrimiumLabel.text = DataManager.Instance.GetLanguage (157);		//"TITLE_SHOPLABEL5";

		SkinPieceLabel1.text = DataManager.Instance.GetLanguage (158);	//"TITLE_SHOP_SKIN1";
		SkinPieceLabel2.text = DataManager.Instance.GetLanguage (159);	//"TITLE_SHOP_SKIN2";
		SkinPieceLabel3.text = DataManager.Instance.GetLanguage (160);	//"TITLE_SHOP_SKIN3";
		SkinPieceLabel4.text = DataManager.Instance.GetLanguage (161);	//"TITLE_SHOP_SKIN4";

		SkinSetLabel1.text = DataManager.Instance.GetLanguage (162);	//"TITLE_SHOP_SKINSET1";
		SkinSetLabel2.text = DataManager.Instance.GetLanguage (163);	//"TITLE_SHOP_SKINSET2";

		metaData = IAPMgr.instance.getIAPProductMetadata ("skin2");
		SkinSetLabel3.text = metaData.localizedPriceString;

		PrimiumLabel1.text = DataManager.Instance.GetLanguage (165);	//"TITLE_SHOP_PRIMIUM1";
		PrimiumLabel2.text = DataManager.Instance.GetLanguage (166);	//"TITLE_SHOP_PRIMIUM2";
		PrimiumLabel3.text = DataManager.Instance.GetLanguage (167);	//"TITLE_SHOP_PRIMIUM3";
		PrimiumLabel4.text = DataManager.Instance.GetLanguage (169);	//"TITLE_SHOP_PRIMIUM4";
		PrimiumLabel5.text = DataManager.Instance.GetLanguage (170);	//"TITLE_SHOP_PRIMIUM5";

		metaData = IAPMgr.instance.getIAPProductMetadata ("superset1");
		PrimiumLabel6.text = metaData.localizedPriceString;

		PrimiumLabel7.text = DataManager.Instance.GetLanguage (172);	//"TITLE_SHOP_PRIMIUM7";
		PrimiumLabel8.text = DataManager.Instance.GetLanguage (173);	//"TITLE_SHOP_PRIMIUM8";

		metaData = IAPMgr.instance.getIAPProductMetadata ("superset2");
		PrimiumLabel9.text = metaData.localizedPriceString;

		WarringLabel.text = DataManager.Instance.GetLanguage (226);		//"TITLE_SHOP_WARRING";
		yield return null;
	}

	/// <summary>
	/// Repeats the price lookups from Init for the same nine labels. OnClickShopPage calls it every
	/// time the page opens, so the prices shown are whatever the IAP manager reports at that
	/// moment.
	/// </summary>
	void iapPriceSet() 
	{
		ProductMetadata metaData = IAPMgr.instance.getIAPProductMetadata ("jewel1");
		jewelBtnLabel1.text = metaData.localizedPriceString;		

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel2");
		jewelBtnLabel2.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel3");
		jewelBtnLabel3.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel4");
		jewelBtnLabel4.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel5");
		jewelBtnLabel5.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("jewel6");
		jewelBtnLabel6.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("skin2");
		SkinSetLabel3.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("superset1");
		PrimiumLabel6.text = metaData.localizedPriceString;

		metaData = IAPMgr.instance.getIAPProductMetadata ("superset2");
		PrimiumLabel9.text = metaData.localizedPriceString;
	}

	/// <summary>
	/// Formats the balance with thousands separators, e.g. 12345 becomes "12,345".
	/// </summary>
	public void UpdateShopJewelLabel() {
		JewelLabel.text = DataManager.Instance.nJewel.ToString("#,###");
		BuddyjewelLabel.text = DataManager.Instance.nJewel.ToString("#,###");
	}

	/// <summary>
	/// Order on opening: show the page, close any open reward page, refresh the jewel balance, then
	/// refresh the store prices.
	/// </summary>
	public void OnClickShopPage() {
		ShopPage.SetActive (true);

		ShopRewardPage.instance.OnClickDisactivePageBtn ();

		UpdateShopJewelLabel ();

		iapPriceSet ();

		string gpgUserId = string.Empty;
		// restoreObj ends up inactive whichever branch below runs; the user id is only compared,
		// never stored.
		gpgUserId = NuclickerSocial.instance.getGpgUserId();

		if (DataManager.Instance.restore) {
			GameManager.Instance.restoreObj.SetActive (false);
		} else {
			if (gpgUserId == "0" || gpgUserId == string.Empty) {
				GameManager.Instance.restoreObj.SetActive (false);
			} else {
				GameManager.Instance.restoreObj.SetActive (false);
			}
		}
	}

	public void OnClickClosePage() {
		ShopPage.SetActive (false);
	}

	/// <summary>
	/// Each jewel button only starts the store flow with its product id and matching callback.
	/// Jewels are granted later, in iapJewelNBuy, once the store reports the result.
	/// </summary>
	public void OnClickJewelBuyBtn1(){
		IAPMgr.instance.clickBuyIAP ("jewel1", iapJewel1Buy);
		Debug.Log ("buyJewel1");
	}
	public void OnClickJewelBuyBtn2(){
		IAPMgr.instance.clickBuyIAP ("jewel2", iapJewel2Buy);
		Debug.Log ("buyJewel2");
	}
	public void OnClickJewelBuyBtn3(){
		IAPMgr.instance.clickBuyIAP ("jewel3", iapJewel3Buy);
		Debug.Log ("buyJewel3");
	}
	public void OnClickJewelBuyBtn4(){
		IAPMgr.instance.clickBuyIAP ("jewel4", iapJewel4Buy);
		Debug.Log ("buyJewel4");
	}
	public void OnClickJewelBuyBtn5(){
		IAPMgr.instance.clickBuyIAP ("jewel5", iapJewel5Buy);
		Debug.Log ("buyJewel5");
	}
	public void OnClickJewelBuyBtn6(){
		IAPMgr.instance.clickBuyIAP ("jewel6", iapJewel6Buy);
		Debug.Log ("buyJewel6");
	}

	/// <summary>
	/// All six potion buttons follow one pattern. If the balance is short, a jewel popup opens and
	/// nothing changes. Otherwise the jewels are deducted, the stage label is refreshed and the
	/// balance saved, then the potions are added, the potion button is refreshed and the reward
	/// page opens with this button's index. For example, 30 jewels here leave 5 and one Bunno
	/// potion more.
	/// </summary>
	public void OnClickPotionBuyBtn1(){				
		if (DataManager.Instance.nJewel < 25) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else {
			DataManager.Instance.nJewel -= 25;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			DataManager.Instance.AddBunnoPotion (1);
			
			BunnoBtn.instance.UpdateBunnoBtn ();
			ShopRewardPage.instance.OnClickShopPotionRewardPageBtn (1);
			Debug.Log ("buyPotion1");
		}
	}
	public void OnClickPotionBuyBtn2(){				
		if (DataManager.Instance.nJewel < 15) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else {
			DataManager.Instance.nJewel -= 15;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			DataManager.Instance.AddSpeedPotion (1);
			
			SpeedBtn.instance.UpdateSpeedBtn ();
			ShopRewardPage.instance.OnClickShopPotionRewardPageBtn (2);
			Debug.Log ("buyPotion2");
		}
	}
	public void OnClickPotionBuyBtn3(){				
		if (DataManager.Instance.nJewel < 15) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else {
			DataManager.Instance.nJewel -= 15;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			DataManager.Instance.AddDropPotion (1);
			
			DropBtn.instance.UpdateDropBtn ();
			ShopRewardPage.instance.OnClickShopPotionRewardPageBtn (3);
			Debug.Log ("buyPotion3");
		}
	}
	/// <summary>
	/// This is the bulk version of button 1: 250 jewels for 12 Bunno potions, against 25 for one.
	/// </summary>
	public void OnClickPotionBuyBtn4(){				
		if (DataManager.Instance.nJewel < 250) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else {
			DataManager.Instance.nJewel -= 250;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			DataManager.Instance.AddBunnoPotion (12);
			
			BunnoBtn.instance.UpdateBunnoBtn ();
			ShopRewardPage.instance.OnClickShopPotionRewardPageBtn (4);
			Debug.Log ("buyPotion4");
		}
	}
	/// <summary>
	/// Bulk speed potions: 150 jewels for 12, against 15 for one in button 2.
	/// </summary>
	public void OnClickPotionBuyBtn5(){				
		if (DataManager.Instance.nJewel < 150) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else {
			DataManager.Instance.nJewel -= 150;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			DataManager.Instance.AddSpeedPotion (12);
			
			SpeedBtn.instance.UpdateSpeedBtn ();
			ShopRewardPage.instance.OnClickShopPotionRewardPageBtn (5);
			Debug.Log ("buyPotion5");
		}
	}
	/// <summary>
	/// Bulk drop potions: 150 jewels for 12, against 15 for one in button 3.
	/// </summary>
	public void OnClickPotionBuyBtn6(){				
		if (DataManager.Instance.nJewel < 150) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else {
			DataManager.Instance.nJewel -= 150;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			DataManager.Instance.AddDropPotion (12);
			
			DropBtn.instance.UpdateDropBtn ();
			ShopRewardPage.instance.OnClickShopPotionRewardPageBtn (6);
			Debug.Log ("buyPotion6");
		}
	}

	/// <summary>
	/// The checks run in a fixed order and only the first failing one shows its message. First,
	/// punch level must be at least 50. Next, at least 150 jewels are needed. Then the save data
	/// must pass CheckValid, or the GPGS result box shows entries 496 and 497. Finally, an active
	/// event state returns silently with nothing spent.
	/// </summary>
	public void OnClickSkinBuyBtn(){
		string gpgUserId = string.Empty;
		gpgUserId = NuclickerSocial.instance.getGpgUserId();

		if (DataManager.Instance.GetPunchLevel() < 50) {
			MessagePopup.instance.OnClickActiveLevelBtn ();

		} else if (DataManager.Instance.nJewel < 150) {
			MessagePopup.instance.OnClickActiveJewelBtn ();

		} else if (!JsonTest.instance.GetSaveData().CheckValid()) {
			GPGSManager.instance.ResultBox.SetActive(true);
            GPGSManager.instance.TitleLabel.text = DataManager.Instance.GetLanguage(496);
            GPGSManager.instance.stateText.text = DataManager.Instance.GetLanguage(497);
        } else if (DataManager.Instance.bEventState) {
            return;

        } else {
            // BlindSetting(true) comes before the deduction, so it is set before the reward page
            // is opened below.
            DataManager.Instance.BlindSetting(true);

			DataManager.Instance.nJewel -= 150;
			StageManager.Instance.UpdateJuwelLabel ();
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			int nSkinIndex;

			// The float roll lies in 0 to 100 and picks a band; integer Random.Range excludes its
			// upper bound. The approximate odds are: 30% for 11–20, 20% for 21–30, 18% for 31–40,
			// 7% for 41–49, 22% for 61–70, 2% for 51–60, and the last 1% for 71–73. A roll of
			// 72.4, for example, falls into the 41–49 band.
			float fPer = Random.Range (0f, 100f);
			if (fPer <= 30f) {
				nSkinIndex = Random.Range (11, 21);
			} else if (fPer <= 50f) {
				nSkinIndex = Random.Range (21, 31);
			} else if (fPer <= 68f) {
				nSkinIndex = Random.Range (31, 41);
			} else if (fPer <= 75f) {
				nSkinIndex = Random.Range (41, 50);

				// Indices 48 and 43 are the skin pieces that iapSkinSet2Buy and iapSpecialSetBuy
				// set directly. This draw never yields them, so 47 and 42 each come up twice as
				// often within this band.
				if (nSkinIndex == 48)
					nSkinIndex = 47;

				if (nSkinIndex == 43)
					nSkinIndex = 42;
				
			} else if (fPer <= 97f) {
				nSkinIndex = Random.Range (61, 71);
			} else if (fPer <= 99f) {
				nSkinIndex = Random.Range (51, 61);
			} else {
				nSkinIndex = Random.Range (71, 74);
			}

			Debug.Log ("skinIndex = " + nSkinIndex);
			// The reward page receives the drawn index; the piece itself is granted there, not in
			// this method.
			SkinPieceRewardPage.instance.OnClickSkinReward (nSkinIndex);

			// The jewel spend and the reward are pushed to the GPGS save without a popup.
			GPGSManager.instance.SaveDataNopopup();
			Debug.Log ("buy skinPiece");

		}

	}

	/// <summary>
	/// The bundle and auto-touch buttons below work like the jewel buttons: a product id plus the
	/// callback that grants the goods on success.
	/// </summary>
	public void OnClickSpecialSkinSetBuyBtn(){
        IAPMgr.instance.clickBuyIAP ("skin2", iapSpecialSetBuy);
		Debug.Log ("buy OnClickSpecialSkinSetBuyBtn");
	}

	public void OnClickSuperSet1(){
        IAPMgr.instance.clickBuyIAP ("superset1", iapSkinSet1Buy);
		Debug.Log ("OnClickSuperSet1");

	}
	public void OnClickSuperSet2(){
        IAPMgr.instance.clickBuyIAP ("superset2", iapSkinSet2Buy);
		Debug.Log ("OnClickSuperSet2");

	}

	public void OnClickAutoTouchBtn() {
		IAPMgr.instance.clickBuyIAP ("autotouch", iapAutoTouchBuy);
	}

	//Purchase
	public void DisActiveSpesialSetBtn() {
		OnClickClosePage ();
		spesialSetBtn.enabled = false;
		spesialSetBtn.defaultColor = Color.gray;
	}
	public void DisActiveAutoTouchBtn() {
		OnClickClosePage ();
		AutoTouchBtn.enabled = false;
		AutoTouchBtn.defaultColor = Color.gray;
	}
	/// <summary>
	/// Buying super set 1 also locks the auto-touch button, so both are greyed here.
	/// </summary>
	public void DisActiveSuperSetBtn1() {
		OnClickClosePage ();
		SuperSetBtn1.enabled = false;
		SuperSetBtn1.defaultColor = Color.gray;

		AutoTouchBtn.enabled = false;
		AutoTouchBtn.defaultColor = Color.gray;
	}
	public void DisActiveSuperSetBtn2() {
		OnClickClosePage ();
		SuperSetBtn2.enabled = false;
		SuperSetBtn2.defaultColor = Color.gray;
	}
	/// <summary>
	/// The jewel callbacks share one order. They add a fixed amount to iapPrice and save it, add
	/// the jewels and save the new balance, refresh the stage label, close the shop, open the
	/// reward page with the pack index, and finally push the GPGS save. Here jewel1 adds 1000 to
	/// iapPrice and 100 jewels.
	/// </summary>
	public void iapJewel1Buy(bool success) {
        if (success) {
			DataManager.Instance.iapPrice += 1000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DataManager.Instance.AddJewel(100);
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			StageManager.Instance.UpdateJuwelLabel();

			OnClickClosePage ();
			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn (1);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// jewel2 adds 5000 to iapPrice and 550 jewels.
	/// </summary>
	public void iapJewel2Buy(bool success) {
        if (success) {
			DataManager.Instance.iapPrice += 5000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DataManager.Instance.AddJewel(550);
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			StageManager.Instance.UpdateJuwelLabel();

			OnClickClosePage ();
			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn (2);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// jewel3 adds 10000 to iapPrice and 1200 jewels.
	/// </summary>
	public void iapJewel3Buy(bool success) {
        if (success) {
			DataManager.Instance.iapPrice += 10000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DataManager.Instance.AddJewel(1200);
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			StageManager.Instance.UpdateJuwelLabel();

			OnClickClosePage ();
			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn (3);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// jewel4 adds 30000 to iapPrice and 3900 jewels.
	/// </summary>
	public void iapJewel4Buy(bool success) {
        if (success) {
			DataManager.Instance.iapPrice += 30000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DataManager.Instance.AddJewel(3900);
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			StageManager.Instance.UpdateJuwelLabel();

			OnClickClosePage ();
			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn (4);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// jewel5 adds 50000 to iapPrice and 7000 jewels. This callback opens the reward page without
	/// calling OnClickClosePage first.
	/// </summary>
	public void iapJewel5Buy(bool success) {
        if (success) {
			DataManager.Instance.iapPrice += 50000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DataManager.Instance.AddJewel(7000);
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			StageManager.Instance.UpdateJuwelLabel();

			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn (5);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// jewel6 adds 100000 to iapPrice and 20000 jewels.
	/// </summary>
	public void iapJewel6Buy(bool success) {
        if (success) {
			DataManager.Instance.iapPrice += 100000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DataManager.Instance.AddJewel(20000);
			DataManager.Instance.SaveData (DataManager.Instance.nJewel, "nJewel");

			StageManager.Instance.UpdateJuwelLabel();

			OnClickClosePage ();
			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn (6);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	//스피셜세트
	public void iapSpecialSetBuy(bool success) {
        // The special set adds 30000 to iapPrice and locks its button. It sets the piece count of
        // skin 43 to 5 and refreshes that skin's state and the illustrated book, then grants 1000
        // jewels and 70 drop and 70 speed potions. Its saved bSkinSet flag marks it as bought, and
        // reward page 3 opens.
        if (success) {
			DataManager.Instance.iapPrice += 30000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DisActiveSpesialSetBtn ();
			// The count is assigned, not added, so a player who already holds pieces of skin 43
			// ends with exactly 5.
			DataManager.Instance.dicCharacterSkinPiece [43] = 5;
			DataManager.Instance.UpdateCharacterSkinState (43, false);
			IllustratedBook.instance.UpdateSkinData ();

			DataManager.Instance.AddJewel (1000);
			DataManager.Instance.AddDropPotion (70);
			DataManager.Instance.AddSpeedPotion (70);

			DataManager.Instance.bSkinSet = true;
			DataManager.Instance.SaveData (DataManager.Instance.bSkinSet, "bSkinSet");
			
			PriminumSerRewardPage.instance.OnClickActiveReward (3);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	//슈퍼세트1
	public void iapSkinSet1Buy(bool success) {
        // Super set 1 adds 10000 to iapPrice and grants 1000 jewels plus 40 each of drop, speed
        // and Bunno potions, with no skin. Its flag is saved under "bSuperSet1" and reward page 1
        // opens.
        if (success) {
			DataManager.Instance.iapPrice += 10000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DisActiveSuperSetBtn1 ();

			DataManager.Instance.AddJewel (1000);
			DataManager.Instance.AddDropPotion (40);
			DataManager.Instance.AddSpeedPotion (40);
			DataManager.Instance.AddBunnoPotion (40);

			DataManager.Instance.bSuperSet1 = true;
			DataManager.Instance.SaveData (DataManager.Instance.bSuperSet1, "bSuperSet1");
			
			PriminumSerRewardPage.instance.OnClickActiveReward (1);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	//슈퍼세트2
	public void iapSkinSet2Buy(bool success) {
        // Super set 2 adds 30000 to iapPrice and sets skin 48's piece count to 5, the same way the
        // special set does for 43. It grants 1000 jewels and 55 drop and 55 speed potions, saves
        // the flag as true, and opens reward page 2.
        if (success) {
			DataManager.Instance.iapPrice += 30000;
			DataManager.Instance.SaveData (DataManager.Instance.iapPrice, "iapPrice");

			DisActiveSuperSetBtn2 ();
			DataManager.Instance.dicCharacterSkinPiece [48] = 5;
			DataManager.Instance.UpdateCharacterSkinState (48, false);
			IllustratedBook.instance.UpdateSkinData ();

			DataManager.Instance.AddJewel (1000);
			DataManager.Instance.AddDropPotion (55);
			DataManager.Instance.AddSpeedPotion (55);

			DataManager.Instance.bSuperSet2 = true;
			DataManager.Instance.SaveData (true, "bSuperSet2");
			
			PriminumSerRewardPage.instance.OnClickActiveReward (2);
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// Auto-touch changes neither iapPrice nor any DataManager value here. The grant is left to
	/// AutoTouchBuyReward, and only the GPGS save follows.
	/// </summary>
	public void iapAutoTouchBuy(bool success) {
		if (success) {
			DisActiveAutoTouchBtn ();
			AutoTouchBuyReward.instance.OnActiveReward ();
			GPGSManager.instance.SaveDataNopopup ();
		} else {
			failIap ();
		}
	}

	/// <summary>
	/// Every purchase callback sends its failure here, so all products share one error box with the
	/// GPGS manager's title and text labels.
	/// </summary>
	void failIap (){
		GPGSManager.instance.ResultBox.SetActive (true);
		GPGSManager.instance.TitleLabel.text = DataManager.Instance.GetLanguage (429);	//"구매 실패";
		GPGSManager.instance.stateText.text = DataManager.Instance.GetLanguage (430);	//"구글 결제 계정의 정보를 올바르게 입력하지 않아 서버와 연결이 불가능합니다.\n다시 시도해 주십시오.";
	}

	/// <summary>
	/// Holds a user id, item id and price as plain fields; no method shown here creates or fills
	/// one.
	/// </summary>
	[SerializeField]
	public class ReceiptVerification
	{
		public string userId;				// unique user id
		public int itemId;					// Item ID
		public int price;					// Price

	}

	/// <summary>
	/// An instance is created in Awake and kept in receiptVerificationResponse; its payload string
	/// and created time are not set by any method shown here.
	/// </summary>
	[SerializeField]
	public class ReceiptVerificationResponse
	{
		public string developerPayLoad;
		public int created_time;

	}
}
