/*
 * Runs the upgrade panel for the two gold buddies: it reads each buddy's stat sheet, restores
 * saved level indices, and keeps labels, lock art and buy buttons in step with gold and punch
 * level. Awake publishes the static instance, caches row-0 stats and starts both Init and a
 * 0.2-second UpdateBuyBtn loop. Init waits for DataManager and SpriteManager, prepares each
 * GoldBuddy, fills the panel through GoldBuddyUpdate and activates the buddies already bought. A
 * level index of 0 means not bought; the level-up handlers charge gold, advance the index, save it
 * and refresh everything.
 */
using UnityEngine;
using System.Collections;

public class GoldBuddyManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; GoldBuddy reads the sheets and level indices through this reference.
	/// </summary>
	public static GoldBuddyManager instance;

    public GameObject BuddyIcon;

	public buddy1 buddy1sheet;
	public buddy2 buddy2sheet;

    public GameObject buddy1UIObj;
    public GameObject buddy2UIObj;

    public GameObject buddy1Obj;
    public GameObject buddy2Obj;

    public UILabel buddy1NameLevelLabel;
	public UILabel buddy2NameLevelLabel;

	public UILabel buddy1AttackLabel;
	public UILabel buddy2AttackLabel;

    public UILabel buddy1SpeedLabel;
    public UILabel buddy2SpeedLabel;

	public UIButton buddy1Btn;
	public UIButton buddy2Btn;

	public UILabel buddy1BtnLabel;
	public UILabel buddy2BtnLabel;

	public UILabel GoldLabel;
	public UILabel LevelLabel;

    /// <summary>
    /// Row-0 stats cached in Awake and shown only on the speed labels.
    /// </summary>
    private float goldbyddy1AttackSpeed;
    private float goldbyddy2AttackSpeed;
    private float goldbyddy1CriticalChance;
    private float goldbyddy2CriticalChance;
    private float goldbyddy1CriticalRat;
    private float goldbyddy2CriticalRat;

	/// <summary>
	/// Row index into each sheet; 0 means the buddy is not yet bought, and the row gives the
	/// current damage, the level and the next upgrade cost.
	/// </summary>
	private int nBuddy1LevelIndex;
	private int nBuddy2LevelIndex;

	private long lBuddy1Damage;
	private long lBuddy2Damage;

    private bool bMarkState = false;

    /// <summary>
    /// Read by GoldBuddy.UpdatePunchDamage to pick its damage row.
    /// </summary>
    public int Buddy1Number
    {
        get
        {
            return nBuddy1LevelIndex;
        }
        set
        {
            nBuddy1LevelIndex = value;
        }
    }

    public int Buddy2Number
    {
        get
        {
            return nBuddy2LevelIndex;
        }
        set
        {
            nBuddy2LevelIndex = value;
        }
    }

    public long Buddy1Damage
    {
        get
        {
            return lBuddy1Damage;
        }
        set
        {
            lBuddy1Damage = value;
        }
    }

    public long Buddy2Damage
    {
        get
        {
            return lBuddy2Damage;
        }
        set
        {
            lBuddy2Damage = value;
        }
    }

	void Awake()
	{
        instance = this;        
        goldbyddy1AttackSpeed = buddy1sheet.dataArray[0].Attackspd;
        goldbyddy1CriticalChance = buddy1sheet.dataArray[0].Criticalchance;
        goldbyddy1CriticalRat = buddy1sheet.dataArray[0].Criticalrat;
        goldbyddy2AttackSpeed = buddy2sheet.dataArray[0].Attackspd;
        goldbyddy2CriticalChance = buddy2sheet.dataArray[0].Criticalchance;
        goldbyddy2CriticalRat = buddy2sheet.dataArray[0].Criticalrat;
        // UpdateBuyBtn runs at once and then every 0.2 seconds, independently of Init.
        StartCoroutine(Init());        
        InvokeRepeating("UpdateBuyBtn", 0, .2f);
    }

	/// <summary>
	/// Both singletons are polled every 0.2 seconds so that saved data and sprites exist before any
	/// index or sprite is used.
	/// </summary>
	IEnumerator Init()
	{				
		while (DataManager.Instance == null || !DataManager.Instance.bReady)
		{
			yield return new WaitForSeconds(0.2f);
		}

        while (!SpriteManager.Instance.bReady)
        {
            yield return new WaitForSeconds(0.2f);
        }
        nBuddy1LevelIndex = DataManager.Instance.nBuddy1Number;
        nBuddy2LevelIndex = DataManager.Instance.nBuddy2Number;

        // PunchNumberSetting must come first because it allocates the sprite array that
        // BuddySpriteSetting fills.
        buddy1Obj.GetComponent<GoldBuddy>().PunchNumberSetting(1);
        buddy2Obj.GetComponent<GoldBuddy>().PunchNumberSetting(2);

        buddy1Obj.GetComponent<GoldBuddy>().BuddySpriteSetting(1);
        buddy2Obj.GetComponent<GoldBuddy>().BuddySpriteSetting(2);

        buddy1SpeedLabel.text = string.Format("{0} : {1}", DataManager.Instance.GetLanguage(237), goldbyddy1AttackSpeed);//buddy punch speed
        buddy2SpeedLabel.text = string.Format("{0} : {1}", DataManager.Instance.GetLanguage(237), goldbyddy2AttackSpeed);

        GoldBuddyUpdate();

        // Only bought buddies are activated; GoldBuddyUpdate has already hidden the buddies at
        // index 0.
        if (nBuddy1LevelIndex > 0)
        {
            buddy1Obj.GetComponent<GoldBuddy>().UpdateBuddyInformation();          
        }

        if (nBuddy2LevelIndex > 0)
        {
            buddy2Obj.GetComponent<GoldBuddy>().UpdateBuddyInformation();            
        }
        yield return null;
	}

    public void UpdateBuddyMark(bool bState)
    {
        BuddyIcon.SetActive(bState);
    }

	public void GoldBuddyUpdate()
	{
        buddy1AttackLabel.text = string.Format("{0}\n{1}", DataManager.Instance.GetLanguage(129), buddy1sheet.dataArray[nBuddy1LevelIndex].Currentdmg);
        buddy2AttackLabel.text = string.Format("{0}\n{1}", DataManager.Instance.GetLanguage(129), buddy2sheet.dataArray[nBuddy2LevelIndex].Currentdmg);

		buddy1NameLevelLabel.text = string.Format("{0}\n{1} : {2}", DataManager.Instance.GetLanguage(308), DataManager.Instance.GetLanguage(239), buddy1sheet.dataArray[nBuddy1LevelIndex].Level);
		buddy2NameLevelLabel.text = string.Format("{0}\n{1} : {2}", DataManager.Instance.GetLanguage(309), DataManager.Instance.GetLanguage(239), buddy2sheet.dataArray[nBuddy2LevelIndex].Level);

        // A bought buddy's button shows its next upgrade cost with thousands separators, so 15000
        // shows as 15,000 and a cost of 0 as an empty string under this format. Its lock/open
        // panel object is hidden.
        if (nBuddy1LevelIndex > 0)
        {
            buddy1BtnLabel.text = string.Format("{0}\n{1}{2}", DataManager.Instance.GetLanguage(238),buddy1sheet.dataArray[nBuddy1LevelIndex].Goldcost.ToString("#,###"), DataManager.Instance.GetLanguage(230));
            buddy1UIObj.SetActive(false);
        }
        else
        {
            // Row 1's Level is the punch level needed to unlock the buddy. Reaching it shows the
            // open art and an enabled white button; otherwise the lock art, the required level and
            // a red disabled button are shown.
            if (DataManager.Instance.nMaxPunchLevel >= buddy1sheet.dataArray[1].Level)
            {
                buddy1Obj.SetActive(false);
                buddy1UIObj.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBuddySprite("GoldBuddy1_open").texture;
                buddy1UIObj.GetComponent<UIButton>().enabled = true;

                buddy1BtnLabel.text = string.Format("{0}",DataManager.Instance.GetLanguage(241));
                buddy1Btn.enabled = true;
                buddy1Btn.defaultColor = Color.white;

            }
            else
            {
                buddy1Obj.SetActive(false);          
                buddy1UIObj.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBuddySprite("GoldBuddy1_lock").texture;
                buddy1UIObj.GetComponent<UIButton>().enabled = false;

                buddy1BtnLabel.text = string.Format("{0} {1}", buddy1sheet.dataArray[1].Level, DataManager.Instance.GetLanguage(240));
                buddy1Btn.enabled = false;
                buddy1Btn.defaultColor = Color.red;
            }
        }


        // Same rules as buddy 1, using buddy 2's sheet, art and label keys.
        if (nBuddy2LevelIndex > 0)
        {
            buddy2BtnLabel.text = string.Format("{0}\n{1}{2}", DataManager.Instance.GetLanguage(238), buddy2sheet.dataArray[nBuddy2LevelIndex].Goldcost.ToString("#,###"), DataManager.Instance.GetLanguage(230));
            buddy2UIObj.SetActive(false);
        }
        else
        {
            if (DataManager.Instance.nMaxPunchLevel >= buddy2sheet.dataArray[1].Level)
            {
                buddy2Obj.SetActive(false);
                buddy2UIObj.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBuddySprite("GoldBuddy2_open").texture;
                buddy2UIObj.GetComponent<UIButton>().enabled = true;

                buddy2BtnLabel.text = string.Format("{0}", DataManager.Instance.GetLanguage(241));
                buddy2Btn.enabled = true;
                buddy2Btn.defaultColor = Color.white;
            }
            else
            {
                buddy2Obj.SetActive(false);        
                buddy2UIObj.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBuddySprite("GoldBuddy2_lock").texture;
                buddy2UIObj.GetComponent<UIButton>().enabled = false;

                buddy2BtnLabel.text = string.Format("{0} {1}", buddy2sheet.dataArray[1].Level, DataManager.Instance.GetLanguage(240));
                buddy2Btn.enabled = false;
                buddy2Btn.defaultColor = Color.red;
            }
        }
    }

    /// <summary>
    /// Opens the buddy page through BuddyPage's static instance.
    /// </summary>
    public void OnClickBuddyBtn()
    {
        BuddyPage.instance.OnClickBuddyPageBtn();
    }

    /// <summary>
    /// Runs every 0.2 seconds. It refreshes the gold and punch-level text, sets each buy button,
    /// and recomputes whether the notification icon shows.
    /// </summary>
    public void UpdateBuyBtn()
    {
        GoldLabel.text = string.Format(": {0}", DataManager.Instance.GetGold());
        LevelLabel.text = string.Format("{0} : {1}", DataManager.Instance.GetLanguage(273), DataManager.Instance.GetPunchLevel());


        // Reset on each tick so the icon shows only while some buddy can act with the current
        // state.
        bMarkState = false;
        
        // At the last sheet row there is nothing left to buy, so with 11 rows, index 10 grays out
        // and disables the button.
        if (nBuddy1LevelIndex >= buddy1sheet.dataArray.Length-1)
        {
            buddy1Btn.enabled = false;
            buddy1Btn.defaultColor = Color.gray;
        }
        else
        {
            // For a bought buddy, the button is enabled and flags the icon when gold covers the
            // current row's cost, and is grayed out otherwise.
            if (nBuddy1LevelIndex!=0 && buddy1sheet.dataArray[nBuddy1LevelIndex].Goldcost <= DataManager.Instance.lGold)
            {
                buddy1Btn.enabled = true;
                buddy1Btn.defaultColor = Color.white;

                bMarkState = true;
            }
            else if (nBuddy1LevelIndex != 0 && buddy1sheet.dataArray[nBuddy1LevelIndex].Goldcost > DataManager.Instance.lGold)
            {
                buddy1Btn.enabled = false;
                buddy1Btn.defaultColor = Color.gray;
            }
            else if(DataManager.Instance.GetPunchLevel() >= 100)
            {
                // This branch is reached only at index 0, and the button is left as
                // GoldBuddyUpdate set it. The icon turns on from punch level 100 for buddy 1, and
                // from 200 for buddy 2 below.
                bMarkState = true;
            }
        }

        if (nBuddy2LevelIndex >= buddy2sheet.dataArray.Length-1)
        {
            buddy2Btn.enabled = false;
            buddy2Btn.defaultColor = Color.gray;
        }
        else
        {
            if (nBuddy2LevelIndex != 0 && buddy2sheet.dataArray[nBuddy2LevelIndex].Goldcost <= DataManager.Instance.lGold)
            {
                buddy2Btn.enabled = true;
                buddy2Btn.defaultColor = Color.white;

                bMarkState = true;
            }
            else if (nBuddy2LevelIndex != 0 && buddy2sheet.dataArray[nBuddy2LevelIndex].Goldcost > DataManager.Instance.lGold)
            {
                buddy2Btn.enabled = false;
                buddy2Btn.defaultColor = Color.gray;
            }
            else if (DataManager.Instance.GetPunchLevel() >= 200)
            {
                bMarkState = true;
            }
        }

        if (bMarkState)
        {
            UpdateBuddyMark(true);
        }
        else
        {
            UpdateBuddyMark(false);
        }
        
    }

    
	/// <summary>
	/// Buying from index 0 is free and only unlocks the buddy; otherwise the cost of the current
	/// row is taken. For example, at index 3 the row-3 cost is deducted and the index becomes 4,
	/// whose damage the buddy then fires. The new index is saved, the buddy is reloaded and
	/// activated, and both refresh methods run so labels and buttons match the new state.
	/// </summary>
	public void OnClickBuddy1LevelUpBtn()
	{
        if (nBuddy1LevelIndex != 0)
        {
            // Gold goes through StageManager.GoldChange and is also subtracted from
            // DataManager.lGold, which is then saved under the "lGold" key.
            StageManager.Instance.GoldChange(-buddy1sheet.dataArray[nBuddy1LevelIndex].Goldcost);
            DataManager.Instance.lGold -= buddy1sheet.dataArray[nBuddy1LevelIndex].Goldcost;
            DataManager.Instance.SaveData(DataManager.Instance.lGold, "lGold");
        }

		nBuddy1LevelIndex++;

		DataManager.Instance.nBuddy1Number = nBuddy1LevelIndex;
        DataManager.Instance.SaveData(DataManager.Instance.nBuddy1Number, "nBuddy1Number");
        

        buddy1Obj.GetComponent<GoldBuddy>().UpdateBuddyInformation();

        buddy1AttackLabel.text = string.Format("{0}\n{1}",DataManager.Instance.GetLanguage(129), buddy1sheet.dataArray[nBuddy1LevelIndex].Currentdmg);
        buddy1NameLevelLabel.text = string.Format("{0}\n{1} : {2}", DataManager.Instance.GetLanguage(308), DataManager.Instance.GetLanguage(239), buddy1sheet.dataArray[nBuddy1LevelIndex].Level);      

        GoldBuddyUpdate();
        UpdateBuyBtn();
    }
    

	/// <summary>
	/// Mirrors OnClickBuddy1LevelUpBtn, using buddy 2's sheet, saved key and labels.
	/// </summary>
	public void OnClickBuddy2LevelUpBtn()
	{
        if (nBuddy2LevelIndex != 0)
        {
            StageManager.Instance.GoldChange(-buddy2sheet.dataArray[nBuddy2LevelIndex].Goldcost);
            DataManager.Instance.lGold -= buddy2sheet.dataArray[nBuddy2LevelIndex].Goldcost;
            DataManager.Instance.SaveData(DataManager.Instance.lGold, "lGold");
        }

        nBuddy2LevelIndex++;

		DataManager.Instance.nBuddy2Number = nBuddy2LevelIndex;
        DataManager.Instance.SaveData(DataManager.Instance.nBuddy2Number, "nBuddy2Number");

        buddy2Obj.GetComponent<GoldBuddy>().UpdateBuddyInformation();


        buddy2AttackLabel.text = string.Format("{0}\n{1}", DataManager.Instance.GetLanguage(129), buddy2sheet.dataArray[nBuddy2LevelIndex].Currentdmg);
        buddy2NameLevelLabel.text = string.Format("{0}\n{1} : {2}", DataManager.Instance.GetLanguage(309), DataManager.Instance.GetLanguage(239), buddy2sheet.dataArray[nBuddy2LevelIndex].Level);
      
        GoldBuddyUpdate();
        UpdateBuyBtn();
    }
}
