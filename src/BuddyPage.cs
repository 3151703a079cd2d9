/*
 * Fills the companion shop panel with localized names, effects and price labels once DataManager
 * is ready. It also handles the four buy buttons. Each buy takes that companion's price from the
 * jewel balance, refreshes the jewel label, saves the new balance and starts the companion through
 * BuddyManager. No balance check happens here; the buy buttons are enabled by BuddyManager only
 * when the balance covers the price.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuddyPage : MonoBehaviour
{
	public static BuddyPage instance;
	public GameObject BuddyPagePanel;
	public UILabel BuddyTitleLabel;
	public UILabel FreeBuddyLabel;
	public UILabel GoldBuddyLabel;
	public UILabel buddyNameLabel1;
	public UILabel buddyNameLabel2;
	public UILabel buddyNameLabel3;
	public UILabel buddyNameLabel4;
	public UILabel buddyEffectLabel1;
	public UILabel buddyEffectLabel2;
	public UILabel buddyEffectLabel3;
	public UILabel buddyEffectLabel4;
	public UIButton buddybtn1;
	public UIButton buddybtn2;
	public UIButton buddybtn3;
	public UIButton buddybtn4;
	public UILabel BuyBtnLabel1;
	public UILabel BuyBtnLabel2;
	public UILabel BuyBtnLabel3;
	public UILabel BuyBtnLabel4;

	public void Awake()
	{
		instance = this;
		StartCoroutine(Init());
	}

	/// <summary>
	/// Opens the panel and passes false to GoldBuddyManager's mark update.
	/// </summary>
	public void OnClickBuddyPageBtn()
	{
		BuddyPagePanel.SetActive(true);
		GoldBuddyManager.instance.UpdateBuddyMark(false);
	}

	public void OnClickCloseBuddyPageBtn()
	{
		BuddyPagePanel.SetActive(false);
	}

	public void OnClickBuddy1()
	{
		Debug.Log("동료1");
		// 40 matches the threshold in DisActiveBuddy1 and the price shown on BuyBtnLabel1.
		DataManager.Instance.nJewel -= 40;
		StageManager.Instance.UpdateJuwelLabel();
		// The new balance is saved straight away under the key "nJewel", so the purchase persists
		// even if the companion never finishes its timer.
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		BuddyManager.instance.ActiveBuddy1();
	}

	public void OnClickBuddy2()
	{
		Debug.Log("동료2");
		DataManager.Instance.nJewel -= 30;
		StageManager.Instance.UpdateJuwelLabel();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		BuddyManager.instance.ActiveBuddy2();
	}

	public void OnClickBuddy3()
	{
		Debug.Log("동료3");
		// For companions 3 and 4 the companion is started before the 35 jewels are deducted; for 1
		// and 2 the deduction comes first.
		BuddyManager.instance.ActiveBuddy3();
		DataManager.Instance.nJewel -= 35;
		StageManager.Instance.UpdateJuwelLabel();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
	}

	public void OnClickBuddy4()
	{
		Debug.Log("동료4");
		BuddyManager.instance.ActiveBuddy4();
		DataManager.Instance.nJewel -= 35;
		StageManager.Instance.UpdateJuwelLabel();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
	}

	/// <summary>
	/// Waits first for the DataManager instance to exist and then for its bReady flag, since the
	/// language entries can only be read after both.
	/// </summary>
	private IEnumerator Init()
	{
		while (!DataManager.Instance)
		{
			yield return new WaitForEndOfFrame();
		}
		while (!DataManager.Instance.bReady)
		{
			yield return new WaitForEndOfFrame();
		}
		BuddyTitleLabel.text = DataManager.Instance.GetLanguage(175);
		FreeBuddyLabel.text = DataManager.Instance.GetLanguage(176);
		GoldBuddyLabel.text = DataManager.Instance.GetLanguage(480);
		buddyNameLabel1.text = DataManager.Instance.GetLanguage(145);
		buddyNameLabel2.text = DataManager.Instance.GetLanguage(146);
		buddyNameLabel3.text = DataManager.Instance.GetLanguage(147);
		buddyNameLabel4.text = DataManager.Instance.GetLanguage(148);
		buddyEffectLabel1.text = DataManager.Instance.GetLanguage(149);
		buddyEffectLabel2.text = DataManager.Instance.GetLanguage(150);
		buddyEffectLabel3.text = DataManager.Instance.GetLanguage(151);
		buddyEffectLabel4.text = DataManager.Instance.GetLanguage(152);
		// Price text in the format "{entry 287} {amount} {entry 288}", with amounts 40, 30, 35 and
		// 35 matching the deductions in the click handlers.
		BuyBtnLabel1.text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 40, DataManager.Instance.GetLanguage(288));
		BuyBtnLabel2.text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 30, DataManager.Instance.GetLanguage(288));
		BuyBtnLabel3.text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 35, DataManager.Instance.GetLanguage(288));
		BuyBtnLabel4.text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 35, DataManager.Instance.GetLanguage(288));
		yield return null;
	}
}
