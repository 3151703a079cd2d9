/*
 * Runs four helper companions, each bought with jewels, for a fixed number of seconds. Awake pairs
 * each buy button (under BuddyParents) with a companion object (this object's children) by child
 * index 0 to 3, so both hierarchies must share that order. Activating a companion shows it, locks
 * its button and starts a once-per-second countdown by method name. When the countdown hits zero
 * it cancels that repeat and restores the price text. The DisActive methods enable a button only
 * when the jewel balance covers that companion's price and the companion is not already shown.
 */
using UnityEngine;

public class BuddyManager : MonoBehaviour
{
	public static BuddyManager instance;
	private GameObject Buddy1;
	private GameObject Buddy2;
	private GameObject Buddy3;
	private GameObject Buddy4;
	public GameObject BuddyParents;
	/// <summary>
	/// Index i here, ClockCountLabel[i] and Buddy(i+1) all refer to the same companion.
	/// </summary>
	private UIButton[] BuddyBtn;
	private UILabel[] ClockCountLabel;
	public UILabel BuddyTimer1;
	public UILabel BuddyTimer2;
	public UILabel BuddyTimer3;
	public UILabel BuddyTimer4;
	/// <summary>
	/// Seconds left for each companion, counted down once per second while it runs.
	/// </summary>
	private int nBuddyTime1;
	private int nBuddyTime2;
	private int nBuddyTime3;
	private int nBuddyTime4;

	private void Awake()
	{
		instance = this;
		BuddyBtn = new UIButton[4];
		ClockCountLabel = new UILabel[4];
		for (int i = 0; i < 4; i++)
		{
			// The label is taken from inside the button, so each button must hold its own count
			// label.
			BuddyBtn[i] = BuddyParents.transform.GetChild(i).GetComponentInChildren<UIButton>();
			ClockCountLabel[i] = BuddyBtn[i].transform.GetComponentInChildren<UILabel>();
		}
		Buddy1 = base.transform.GetChild(0).gameObject;
		Buddy2 = base.transform.GetChild(1).gameObject;
		Buddy3 = base.transform.GetChild(2).gameObject;
		Buddy4 = base.transform.GetChild(3).gameObject;
		// Starting durations in seconds; the ActiveBuddy methods set these same values again on
		// each purchase.
		nBuddyTime1 = 110;
		nBuddyTime2 = 300;
		nBuddyTime3 = 500;
		nBuddyTime4 = 600;
	}

	public void ActiveBuddy1()
	{
		Buddy1.SetActive(true);
		BuddyBtn[0].isEnabled = false;
		nBuddyTime1 = 110;
		ClockCountLabel[0].text = nBuddyTime1 + DataManager.Instance.GetLanguage(318);
		// The string must match the method name exactly; the first tick comes one second after
		// activation.
		InvokeRepeating("BuddyCount1", 1f, 1f);
	}

	/// <summary>
	/// Each tick shows the seconds left on both the button label (with the suffix from language
	/// entry 318) and the companion's own timer label. At zero the button text goes back to the
	/// price (40 jewels for this one) and the timer label is cleared.
	/// </summary>
	private void BuddyCount1()
	{
		nBuddyTime1--;
		ClockCountLabel[0].text = nBuddyTime1 + DataManager.Instance.GetLanguage(318);
		BuddyTimer1.text = nBuddyTime1.ToString();
		if (nBuddyTime1 == 0)
		{
			ClockCountLabel[0].text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 40, DataManager.Instance.GetLanguage(288));
			CancelInvoke("BuddyCount1");
			BuddyTimer1.text = string.Empty;
		}
	}

	public void ActiveBuddy2()
	{
		Buddy2.SetActive(true);
		BuddyBtn[1].isEnabled = false;
		nBuddyTime2 = 300;
		ClockCountLabel[1].text = nBuddyTime2 + DataManager.Instance.GetLanguage(318);
		InvokeRepeating("BuddyCount2", 1f, 1f);
	}

	private void BuddyCount2()
	{
		nBuddyTime2--;
		ClockCountLabel[1].text = nBuddyTime2 + DataManager.Instance.GetLanguage(318);
		BuddyTimer2.text = nBuddyTime2.ToString();
		if (nBuddyTime2 == 0)
		{
			ClockCountLabel[1].text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 30, DataManager.Instance.GetLanguage(288));
			CancelInvoke("BuddyCount2");
			BuddyTimer2.text = string.Empty;
		}
	}

	public void ActiveBuddy3()
	{
		Buddy3.SetActive(true);
		BuddyBtn[2].isEnabled = false;
		nBuddyTime3 = 500;
		ClockCountLabel[2].text = nBuddyTime3 + DataManager.Instance.GetLanguage(318);
		InvokeRepeating("BuddyCount3", 1f, 1f);
	}

	private void BuddyCount3()
	{
		nBuddyTime3--;
		ClockCountLabel[2].text = nBuddyTime3 + DataManager.Instance.GetLanguage(318);
		BuddyTimer3.text = nBuddyTime3.ToString();
		if (nBuddyTime3 == 0)
		{
			ClockCountLabel[2].text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 35, DataManager.Instance.GetLanguage(288));
			CancelInvoke("BuddyCount3");
			BuddyTimer3.text = string.Empty;
			// Of the four countdowns, only this one refreshes every button's enabled state when it
			// ends.
			UpdateJewelBuddyBtn();
		}
	}

	public void ActiveBuddy4()
	{
		Buddy4.SetActive(true);
		BuddyBtn[3].isEnabled = false;
		nBuddyTime4 = 600;
		ClockCountLabel[3].text = nBuddyTime4 + DataManager.Instance.GetLanguage(318);
		InvokeRepeating("BuddyCount4", 1f, 1f);
	}

	private void BuddyCount4()
	{
		nBuddyTime4--;
		ClockCountLabel[3].text = nBuddyTime4 + DataManager.Instance.GetLanguage(318);
		BuddyTimer4.text = nBuddyTime4.ToString();
		if (nBuddyTime4 == 0)
		{
			ClockCountLabel[3].text = string.Format("{0} {1} {2}", DataManager.Instance.GetLanguage(287), 35, DataManager.Instance.GetLanguage(288));
			CancelInvoke("BuddyCount4");
			BuddyTimer4.text = string.Empty;
		}
	}

	/// <summary>
	/// Re-evaluates all four buy buttons against the current jewel balance.
	/// </summary>
	public void UpdateJewelBuddyBtn()
	{
		DisActiveBuddy1();
		DisActiveBuddy2();
		DisActiveBuddy3();
		DisActiveBuddy4();
	}

	public void DisActiveBuddy1()
	{
		// Enabled only with at least 40 jewels and the companion hidden; e.g. 39 jewels keeps the
		// button disabled.
		if (DataManager.Instance.nJewel >= 40 && !Buddy1.activeSelf)
		{
			BuddyBtn[0].isEnabled = true;
		}
		else
		{
			BuddyBtn[0].isEnabled = false;
		}
	}

	public void DisActiveBuddy2()
	{
		if (DataManager.Instance.nJewel >= 30 && !Buddy2.activeSelf)
		{
			BuddyBtn[1].isEnabled = true;
		}
		else
		{
			BuddyBtn[1].isEnabled = false;
		}
	}

	public void DisActiveBuddy3()
	{
		if (DataManager.Instance.nJewel >= 35 && !Buddy3.activeSelf)
		{
			BuddyBtn[2].isEnabled = true;
		}
		else
		{
			BuddyBtn[2].isEnabled = false;
		}
	}

	public void DisActiveBuddy4()
	{
		// Uses the same 35-jewel threshold as companion 3, matching the price BuddyPage deducts.
		if (DataManager.Instance.nJewel >= 35 && !Buddy4.activeSelf)
		{
			BuddyBtn[3].isEnabled = true;
		}
		else
		{
			BuddyBtn[3].isEnabled = false;
		}
	}
}
