/*
 * Shows a reward popup that rolls a jewel amount and one of three potions, credits them through
 * DataManager, refreshes the matching button and the jewel label, then hides itself after four
 * seconds. Awake registers the static instance and starts Init, which polls once a second until
 * DataManager exists and reports bReady, fills the localized labels, then deactivates and
 * positions the page. Each showing resets ftime, and Update counts it up to the auto-close.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ADRewardPage : MonoBehaviour {
    public static ADRewardPage instance;
    public UILabel TitleLabel;
    public UILabel JewelCountLabel;
    public UILabel AutoCloseLabel;
    public UITexture PotionTexture;
    public UILabel CloseLabel;

    /// <summary>
    /// Seconds since the page was last shown or last granted a reward; Update compares it against
    /// the four-second auto-close.
    /// </summary>
    private float ftime = 0;
	// Use this for initialization
	void Awake () 
	{
        instance = this;
        StartCoroutine(Init());
	}

    IEnumerator Init()
    {
        while (true == (null == DataManager.Instance))
            yield return new WaitForSeconds(1);

        while (true != DataManager.Instance.bReady)
            yield return new WaitForSeconds(1);

        TitleLabel.text = DataManager.Instance.GetLanguage(317);
        AutoCloseLabel.text = DataManager.Instance.GetLanguage(215);
        CloseLabel.text = DataManager.Instance.GetLanguage(214);
        
        // Deactivating the page stops Update, so the timer only runs while the page is visible;
        // the page stays hidden until OnClickActiveRewardPageBtn activates it.
        gameObject.SetActive(false);
        this.transform.localPosition = new Vector3(0, -33, 0);
        yield return null;
    }

    void OnEnable()
    {
        ftime = 0;
    }

	void Update () 
	{
        // Counts only once DataManager is ready, as Init waits for it, so the auto-close cannot
        // hide the page (and stop Init) before Init has filled it.
        if (true == (null == DataManager.Instance) || true != DataManager.Instance.bReady)
            return;
        ftime += Time.deltaTime;
        if(ftime > 4.0f)
        {
            ftime = 0;
            OnClickDIsactivePageBtn();
        }
	}

    public void OnClickActiveRewardPageBtn()
    {
        // Range with int arguments excludes the upper bound, so ntemp is 1 to 10 with equal odds:
        // 50 jewels at 10%, 30 at 20%, 25 at 30% and 20 at 40%.
        int ntemp = UnityEngine.Random.Range(1, 11);
        Debug.Log("ntemp = " + ntemp);
        switch(ntemp)
        {
            case 1:
                ntemp = 50;
            break;
            case 2: case 3: 
                ntemp = 30;
            break;
            case 4: case 5: case 6:
                ntemp = 25;
            break;
            case 7: case 8: case 9: case 10: 
                ntemp = 20;
            break;
            default:
                ntemp = 20;
            break;
        }

        JewelCountLabel.text = "X" + ntemp;

        // Yields 1, 2 or 3 with equal odds; the same index picks both the sprite from
        // GetSpriteJRBY and which potion counter is raised.
        int nSpriteIndex = UnityEngine.Random.Range(1, 4);
        if (1 == nSpriteIndex)
        {
            PotionTexture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[1].texture;
            DataManager.Instance.AddBunnoPotion();
            BunnoBtn.instance.UpdateBunnoBtn();
        }
        else if (2 == nSpriteIndex)
        {
            PotionTexture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[2].texture;
            DataManager.Instance.AddSpeedPotion();
            SpeedBtn.instance.UpdateSpeedBtn();
        }
        else if (3 == nSpriteIndex)
        {
            PotionTexture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[3].texture;
            DataManager.Instance.AddDropPotion();
            DropBtn.instance.UpdateDropBtn();
        }
        else
        {
            
        }

        Debug.Log("jewel = " + ntemp);
        Debug.Log("potionIndex = " + nSpriteIndex);
        DataManager.Instance.AddJewel(ntemp);
        DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
        StageManager.Instance.UpdateJuwelLabel();
        // Reset here as well as in OnEnable because OnEnable does not run when the page is already
        // active, so a second reward restarts the four-second countdown.
        ftime = 0;
        gameObject.SetActive(true);
    }

    public void OnClickDIsactivePageBtn()
    {
        gameObject.SetActive(false);
    }
}
