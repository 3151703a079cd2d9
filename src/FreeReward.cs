/*
 * Runs a nine-step cycle of timed free rewards and also hands out potions after rewarded ads. Init
 * waits for DataManager to exist and report ready, then fills three parallel tables and the reward
 * list UI. It then waits for GameManager, restores the saved step and starts a once-per-second
 * timer. When the step's wait is over, UpdateRewardTimer enables the button. RewardComplete routes
 * the free-reward index to RewardTake, which grants the step, saves the next one and restarts the
 * timer; any other index gets one or two potions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class FreeReward : MonoBehaviour
{
    public static FreeReward instance;

    [Header("=====보상광고시청관련=====")]
    public GameObject ADPage;
    public UILabel ADLabel1;
    public UILabel ADLabel2;
    public UILabel ADBtnLabel;

    public UISlider TimeSlider;
    public UILabel TimeLabel;

    public GameObject RewardReadyObj;
    public UITexture CurrentRewardTexture;
    public UILabel CurrentRewardCount;
    
    public GameObject FreeRewardListObj;
    public GameObject ListParent;               // 보상 리스트 부모

    /// <summary>
    /// These three arrays are read together at nCurrentRewardIndex. Each holds nine entries once
    /// Init fills it and is null before that.
    /// </summary>
    float[] arTimer;				            // 시간 텍스트 배열
    int[] arItemCount;			              // 아이템 카운트 텍스트 배열
    int[] arItemTextureIndex;                   // 아이템 텍스쳐
    int nCurrentRewardIndex;                    // 현재 보상 인덱스
    float fCurrentTime;				            // 현재 진행중인 시간

    bool bRewardTimeReady;                      // 보상 받을 수 있는 상태인가
    UIButton RewardBtn;

    GameObject ListItemObj;

    #region Awake
    public void Awake()
    {
        instance = this;
    }
    #endregion

	#region Init
    void OnEnable()
    {
        StartCoroutine(Init());

        // The button is disabled on each enable and becomes clickable only when UpdateRewardTimer
        // finishes a step.
        RewardBtn = transform.GetComponent<UIButton>().GetComponent<UIButton>();
        RewardBtn.enabled = false;
    }

    public void OnClickFreeRewardListBtn()
    {
        FreeRewardListObj.SetActive(true);
    }

    public void OnClickCloseFreeRewardListBtn()
    {
        FreeRewardListObj.SetActive(false);
    }

    public void OnClickCloseBtn()
    {
        ADPage.SetActive(false);
    }
   
    public void OnClickWatchBtn()
    {
        DataManager.Instance.BlindSetting(true, true);

        // The free-reward index passed here is the one RewardComplete sends to RewardTake rather
        // than to PotionRewardTake.
        UnityAdsHelper.instance.ShowRewardedAd(UnityAdsHelper.REWARDINDEX.E_FREE_RWARD);      // 보상광고  
    }

    public void RewardComplete(UnityAdsHelper.REWARDINDEX rewardindex)
    {
        if (rewardindex == UnityAdsHelper.REWARDINDEX.E_FREE_RWARD)
            RewardTake();
        else
            PotionRewardTake(rewardindex);
    }

    void PotionRewardTake(UnityAdsHelper.REWARDINDEX rewardIndex)
    {
        // The int overload of Random.Range excludes its upper bound, so the count is 1 or 2.
        int nPotionCount = UnityEngine.Random.Range(1, 3);
        switch (rewardIndex)
        {
            case UnityAdsHelper.REWARDINDEX.E_FREE_RWARD:
                break;
            case UnityAdsHelper.REWARDINDEX.E_FREE_RED_POTION:
                DataManager.Instance.AddBunnoPotion(nPotionCount);
                BunnoBtn.instance.UpdateBunnoBtn();
                break;
            case UnityAdsHelper.REWARDINDEX.E_FREE_BLUE_POTION:
                DataManager.Instance.AddSpeedPotion(nPotionCount);
                SpeedBtn.instance.UpdateSpeedBtn();
                break;
            case UnityAdsHelper.REWARDINDEX.E_FREE_DROP_POTION:
                DataManager.Instance.AddDropPotion(nPotionCount);
                DropBtn.instance.UpdateDropBtn();
                break;
            default:
                break;
        }
    }

    void RewardTake()
    {
        // The texture index picks the reward type: 0 gives jewels, and 1 to 3 give a potion and
        // refresh its button. For example, step index 3 has type 2 and count 3, so it adds 3 speed
        // potions.
        if (arItemTextureIndex[nCurrentRewardIndex] == 0)
        {
            DataManager.Instance.AddJewel(arItemCount[nCurrentRewardIndex]);
        }
        else if (arItemTextureIndex[nCurrentRewardIndex] == 1)
        {
            DataManager.Instance.AddBunnoPotion(arItemCount[nCurrentRewardIndex]);
            BunnoBtn.instance.UpdateBunnoBtn();
        }
        else if (arItemTextureIndex[nCurrentRewardIndex] == 2)
        {
            DataManager.Instance.AddSpeedPotion(arItemCount[nCurrentRewardIndex]);
            SpeedBtn.instance.UpdateSpeedBtn();
        }
        else if (arItemTextureIndex[nCurrentRewardIndex] == 3)
        {
            DataManager.Instance.AddDropPotion(arItemCount[nCurrentRewardIndex]);
            DropBtn.instance.UpdateDropBtn();
        }

        // After the ninth step (index 8) the cycle wraps to 0. For example, the 600-second step is
        // followed by the 10-second, 20-jewel step.
        if (nCurrentRewardIndex == 8)
            nCurrentRewardIndex = 0;
        else
            nCurrentRewardIndex++;

        // The new index is kept in DataManager and also passed to SaveData, which is where Init
        // reads it from next time.
        DataManager.Instance.nRewardIndex = nCurrentRewardIndex;
        DataManager.Instance.SaveData(nCurrentRewardIndex, "nRewardIndex");

        // 받기 버튼 가리기
        RewardBtn.enabled = false;
        RewardReadyObj.SetActive(false);
        bRewardTimeReady = false;

        // The display now shows the next step's reward, because the index has already been
        // advanced.
        CurrentRewardTexture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[arItemTextureIndex[nCurrentRewardIndex]].texture;
        CurrentRewardCount.text = arItemCount[nCurrentRewardIndex].ToString();

        // 시간 리셋
        fCurrentTime = 0;
        // The earlier timer cancelled itself when it reached 1, so this restart leaves a single
        // timer running from zero.
        InvokeRepeating("UpdateRewardTimer", 0, 1);
    }

    IEnumerator Init()
    {
        // The existence check comes before bReady is read. Each condition is polled every 0.1 s.
        while(!DataManager.Instance)
        {
            yield return new WaitForSeconds(0.1f);
        }

        while(!DataManager.Instance.bReady)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Wait times are in seconds, from 10 for the first step to 600 for the last.
        arTimer = new float[]{ 10, 30, 30, 30, 60, 120, 180, 300, 600 };
        arItemCount = new int[9] { 20, 2, 30, 3, 40, 40, 4, 50, 60 };
        arItemTextureIndex = new int[9] { 0, 1, 0, 2, 0, 0, 3, 0, 0 };

        ADLabel1.text = DataManager.Instance.GetLanguage(177);
        ADLabel2.text = DataManager.Instance.GetLanguage(178);
        ADBtnLabel.text = DataManager.Instance.GetLanguage(179);

        // 시간 초기화
        fCurrentTime = 0;
        RewardReadyObj.SetActive(false);

        // 보상 리스트 생성
        for (int i = 0; i < 9; i++)
        {
            // ListParent must have at least nine children, each with a label, a label and a
            // UITexture as children 0, 1 and 2.
            ListItemObj = ListParent.transform.GetChild(i).gameObject;
            ListItemObj.SetActive(true);
            ListItemObj.transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0} {1}", i + 1, DataManager.Instance.GetLanguage(247));
            ListItemObj.transform.GetChild(1).GetComponent<UILabel>().text = string.Format("{0} {1}", arItemCount[i], DataManager.Instance.GetLanguage(288));
            ListItemObj.transform.GetChild(2).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetSpriteJRBY()[arItemTextureIndex[i]].texture;
        }

        while (!GameManager.Instance.GetInitState())
        {
            yield return new WaitForSeconds(0.5f);
        }

        // The saved value indexes the tables directly, so it must be within 0–8. It is read only
        // after GameManager reports it has initialised.
        nCurrentRewardIndex = DataManager.Instance.nRewardIndex;
        CurrentRewardTexture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[arItemTextureIndex[nCurrentRewardIndex]].texture;
        CurrentRewardCount.text = arItemCount[nCurrentRewardIndex].ToString();

        // The timer of an earlier enable keeps running while the panel is off; one timer counts.
        CancelInvoke("UpdateRewardTimer");
        InvokeRepeating("UpdateRewardTimer", 0, 1);

        yield return null;
    }

    /// <summary>
    /// Adds one second per call and sets the slider to elapsed time over the step's wait. For
    /// example, on the 10-second step after 4 calls, the value is 0.4 and the label reads "0 : 6".
    /// Minutes and seconds are printed without zero padding, so 125 seconds left shows as "2 : 5".
    /// </summary>
    void UpdateRewardTimer()
    {
        fCurrentTime += 1;
        TimeSlider.value = fCurrentTime/arTimer[nCurrentRewardIndex];

        TimeLabel.text = string.Format("{0} : {1}", (int)((arTimer[nCurrentRewardIndex] - fCurrentTime) / 60), 
                                                                        (int)((arTimer[nCurrentRewardIndex] - fCurrentTime) % 60));

        if(TimeSlider.value >= 1.0f)
        {
            RewardBtn.enabled = true;
            RewardReadyObj.SetActive(true);
            bRewardTimeReady = true;

            // The timer stops itself here, so fCurrentTime stays at the full wait until RewardTake
            // or a later Init starts a new timer.
            CancelInvoke("UpdateRewardTimer");
        }
    }
	#endregion
}
