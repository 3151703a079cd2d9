/*
 * Drives the main play screen: it waits for the game and data managers to be ready, then either
 * resumes the saved chapter and stage or runs the tutorial dialogue. It also plays the boss story
 * dialogue, the skin reward sequence and an animated gold counter. The dialogue coroutines share
 * one click flag, bClick: Update sets it on any mouse press, the text-typing coroutines clear it
 * once their text is fully shown, and each step then waits until it is set again. Background,
 * stage labels and enemies are refreshed together through StartChapter. Play is paused by
 * StopToEvent and resumed at the end of the reward and punch-level events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so other scripts can reach this component from their own Start or later;
    /// reading it before this object's Awake returns null.
    /// </summary>
    public static StageManager Instance;

    public UILabel StageLabel;
    public UILabel ChapterLabel;
    public UILabel MoneyLabel;
    public UILabel JewelLabel;

    public Image BGImage;

    public GameObject PrologueBlackPanel;

    public GameObject PrologueTextBox;
    public UITexture PrologueImage;
    public UILabel PrologueCenterLabel;
    public UILabel PrologueUpLabel;
    public UILabel PrologueDownLabel;

    public UILabel CenterLabel;

    /// <summary>
    /// Handed to each pooled prologue enemy through SetMobUISliderr, so the same slider is reused
    /// for every board in the tutorial.
    /// </summary>
    public UISlider boardSlider;

    /// <summary>
    /// The click flag that paces every dialogue step. Update sets it on a mouse press and nothing
    /// here clears it except the end of the typing coroutines, so a press made while text is still
    /// typing is discarded once typing finishes.
    /// </summary>
    private bool bClick;

    public GameObject PrologueEndPopup;

    public GameObject CheckIcon;

    /// <summary>
    /// Tutorial-controlled UI roots. All are hidden when the prologue starts and shown again when
    /// it ends; element 1 is the boss mode button, whose UIButton and sprite alpha are toggled, and
    /// element 2 is re-shown during the second board step.
    /// </summary>
    public GameObject[] arPrologueDisableSetting;

    public UITexture SkinTexture;

    public UILabel TopLabel;

    /// <summary>
    /// Checked while dialogue text is typing: once it is true past the seventh character, the rest
    /// of the line is shown at once. It is reset at the start of each dialogue call and during the
    /// first seven characters.
    /// </summary>
    public bool _skipTouch = false;

    public GameObject skinCompletePopup;


    public UILabel ChangeLabel;
    public UILabel completeLabel;

    public GameObject textureObjL;
    public GameObject textureObjR;

    public GameObject BossmodeBtnPosObj;
    public GameObject ReinforceBtnPosObj;

    public GameObject AutoBtnPos;

    /// <summary>
    /// The close control of the skin popup, found by child position in Awake, so the popup must
    /// keep a first child with at least three children.
    /// </summary>
    GameObject CompleteCloseObj;

    /// <summary>
    /// Gold amount still waiting to be shown by the counter animation. GoldChange and
    /// GoldChange_Func add to it, and UpdateMoveTime zeroes it when its half-second run ends.
    /// </summary>
    private long _lAddGold;

    /// <summary>
    /// Fixed tint passed to GameManager.ReturnMainMode when the index-2 reward event returns to
    /// main mode.
    /// </summary>
    private Color screenColor = new Color(184f / 255f, 255f / 255f, 211f / 255f);

    /// <summary>
    /// Stores the chapter and stage, clamping the chapter to 1000 so it can index the stage sheet.
    /// Then it refreshes the enemy sprite and background. It does not spawn enemies or update the
    /// stage labels; StartChapter does those.
    /// </summary>
    public void SetStageData(int nChapter, int nStage)
    {
        if(nChapter > 1000)
        {
            nChapter = 1000;
        }
        DataManager.Instance.SetCurrentChapter(nChapter);
        DataManager.Instance.SetCurrentStage(nStage);


        EnemyManager.Instance.UpdateEnemtSprite();
        // ReturnBG does not record bgName, so a later StartChapter still compares against the last
        // background name it stored itself.
        Instance.ReturnBG(nChapter);
    } 

    /// <summary>
    /// Runs before any Start, so Instance and CompleteCloseObj are ready early. The rest of the
    /// setup is deferred to Init, because it has to wait for other managers.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        CompleteCloseObj = skinCompletePopup.transform.GetChild(0).GetChild(2).gameObject;

        // Init polls across frames, so this Awake returns at once and the screen's labels and
        // chapter are only set up after GameManager and DataManager report ready.
        StartCoroutine(Init());
    }
    /// <summary>
    /// Ends the tutorial when its end popup is closed. It restores the hidden UI, keeps the boss
    /// button locked below punch level 5, marks and saves the prologue as done, resumes attacking,
    /// and starts the saved chapter. It also grants 30 speed potion and shows a center message for
    /// five seconds.
    /// </summary>
    public void ClosePrologueEndpopup()
    {
        DataManager.Instance.BlindSetting(false);
        // Undoes StartPrologue, which deactivated every element of this array.
        for(int i = 0; i < arPrologueDisableSetting.Length; i++)
        {
            arPrologueDisableSetting[i].SetActive(true);
        }
        // Locks the boss mode button the same way Init does, by disabling its UIButton and halving
        // its sprite alpha. PunchLevel5Event_Cor later reverses both.
        if (DataManager.Instance.nMaxPunchLevel < 5)
        {
            Debug.Log("보스모드 반투명,클릭안될것");
            arPrologueDisableSetting[1].GetComponentInChildren<UIButton>().enabled = (false);
            Color tempcolor = arPrologueDisableSetting[1].GetComponent<UISprite>().color;
            tempcolor.a = 0.5f;
            arPrologueDisableSetting[1].GetComponent<UISprite>().color = tempcolor;
        }
        this.PrologueEndPopup.SetActive(false);
        // Setting the flag before saving means Init takes the StartChapter path instead of the
        // prologue on the next launch.
        DataManager.Instance.bPrologue = true;
        DataManager.Instance.SaveData(false);
        DataManager.Instance.SaveData(DataManager.Instance.bPrologue,"bPrologue");
        PlayerManager.Instance.SetCharacterAttack(true);
        // Starts at whatever chapter and stage DataManager currently holds, with no boss.
        StartChapter(DataManager.Instance.GetCurrentChapter(), DataManager.Instance.GetCurrentStage(),false);
        this.CenterLabel.enabled = true;
        this.CenterLabel.text = DataManager.Instance.GetLanguage(250);
        DataManager.Instance.AddSpeedPotion(30);
        SpeedBtn.instance.UpdateSpeedBtn();
        // Invoke finds the method by this string, so renaming disble without changing the string
        // would leave the center label showing.
        Invoke("disble",5f);
    }
    void disble()
    {
        this.CenterLabel.enabled = false;
    }
    /// <summary>
    /// Only adds to the pending amount and starts no animation, so the added gold is shown the next
    /// time GoldChange starts UpdateMoveTime.
    /// </summary>
    public void GoldChange_Func(long _addGold)
    {
        _lAddGold += _addGold;
    }
    IEnumerator GoldChange_Cor()
    {
        while (true)
        {
            if (_lAddGold == 0)
            {
                yield return null;
            }
            else
            {
                var currentMoneyValue = DataManager.Instance.lGold;
                var tempValue = _lAddGold / _increaseGoldValue_frame;

                if (_increaseGoldValue_Abs < tempValue)
                {
                }
            }
        }
    }
    /// <summary>
    /// Adds to the pending gold and restarts the counter animation. Restarting resets its 0.5
    /// second timer, so rapid gains merge into one climb that ends 0.5 seconds after the last call.
    /// </summary>
    public void GoldChange(long lAddGold)
    {

        _lAddGold += lAddGold;


        // Only one counter coroutine may run at a time; two would both write MoneyLabel and both
        // zero _lAddGold.
        if (co != null)
        {
            StopCoroutine(co);
        }



        // The handle is kept in co so the next GoldChange call can stop this run.
        co = StartCoroutine(UpdateMoveTime());

    }

    /// <summary>
    /// Handle of the running UpdateMoveTime, or null before the first GoldChange call.
    /// </summary>
    Coroutine co;

    /// <summary>
    /// Loop flag for UpdateMoveTime, set true once the 0.5 second limit has passed.
    /// </summary>
    bool bstate;

    /// <summary>
    /// Animates MoneyLabel upward for about half a second, enlarged to font size 70, then snaps it
    /// to the real gold and saves it. The step size is the starting gap times twice the frame time,
    /// so the per-frame steps sum to roughly that gap over 0.5 seconds. For example, with 1,000
    /// shown and 1,300 held, the gap is 300, and at 60 fps each step is 10, reaching about 1,300
    /// after 30 frames.
    /// </summary>
    IEnumerator UpdateMoveTime()
    {
        bstate = false;

        // Enlarged only while counting; the end branch sets it back to 30.
        MoneyLabel.fontSize = 70;

        double fValue = DataManager.Instance.lGold;

        double fPrevValue = 0;
        // The "#,###" format turns 0 into an empty string, so an empty label means zero and must
        // not be parsed.
        if (MoneyLabel.text.Length > 0)
        {
            fPrevValue = double.Parse(MoneyLabel.text);
        }

        // Gap between the shown and real gold when the animation starts. Fixing it here keeps the
        // step size constant for the whole run.
        double distance = Abs(fPrevValue - fValue);


        // Counting time in seconds. The end check runs before the decrement, so the snap happens
        // on the first frame after this drops below zero.
        double fLinitTime = 0.5;

        while (!bstate)
        {
            // Each frame moves the shown value by twice the gap per second, e.g. a gap of 300 at
            // deltaTime 0.02 gives a step of 12.
            double dis = distance * (Time.deltaTime * 2);
            if (MoneyLabel.text.Length > 0)
            {
                // The target is the shown value plus the pending gold, so it moves ahead each
                // frame and the label keeps climbing by a full step until the time limit, not
                // until it meets a fixed end.
                fPrevValue = GetMovedValue(fPrevValue, double.Parse(MoneyLabel.text) + _lAddGold, dis);

            }
            else
            {
                fPrevValue = 0;
            }
            // Uses the same "#,###" format the next frame parses back, so thousands separators
            // have to round-trip through double.Parse in the current culture.
            MoneyLabel.text = ((long)fPrevValue).ToString("#,###");


            // At the end, the label is replaced with the true gold, so any rounding or overshoot
            // from the stepping is discarded.
            if (fLinitTime < 0)
            {
                bstate = true;
                _lAddGold = 0;
                MoneyLabel.text = DataManager.Instance.lGold.ToString("#,###");
                MoneyLabel.fontSize = 30;
                UpdateGoldLabel();
            }

            // WaitForEndOfFrame makes each iteration one rendered frame, so Time.deltaTime matches
            // the time between steps.
            fLinitTime -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Gold is saved only after the animation ends. A run stopped early by a new GoldChange
        // call skips this save, and the replacing run saves instead.
        DataManager.Instance.SaveData(DataManager.Instance.lGold, "lGold");
        yield return null;
    }

    /// <summary>
    /// Absolute value of a double; for -5 it returns 5, and for 0 it returns 0 through the negation
    /// branch.
    /// </summary>
    double Abs(double Value)
    {
        if (Value > 0) return Value;
        return -Value;
    }

    /// <summary>
    /// Steps fStart toward fEnd by fDistance without passing it. For example, (100, 150, 10) gives
    /// 110, (150, 100, 10) gives 140, and (100, 105, 10) gives 105 because the gap is smaller than
    /// the step.
    /// </summary>
    double GetMovedValue(double fStart, double fEnd, double fDistance)
    {
        if (fStart == fEnd)
        {
            return fEnd;
        }

        double _fValue = Abs(fStart - fEnd);

        // Clamping to the end here stops the last step from overshooting and flipping direction on
        // the next frame.
        if (_fValue < fDistance) return fEnd;

        return fStart + ((fStart < fEnd) ? fDistance : -fDistance);
    }

    /// <summary>
    /// Builds both header labels from localized words. The stage line is always shown out of ten,
    /// so the "/10" is a literal and not read from data.
    /// </summary>
    public void UpdateStageLabel()
    {
        // Format order puts the chapter number between the two localized words, e.g. chapter 12
        // renders as "<word 475> 12 <word 476>".
        StageLabel.text = string.Format("{1} {0} {2}",
            DataManager.Instance.GetCurrentChapter(), DataManager.Instance.GetLanguage(475), DataManager.Instance.GetLanguage(476));
        ChapterLabel.text = string.Format("{1} {0} /10",
            DataManager.Instance.GetCurrentStage(), DataManager.Instance.GetLanguage(477));
    }

    /// <summary>
    /// Sets the gold label at once, with no animation. An empty label means zero, because of the
    /// "#,###" format.
    /// </summary>
    public void UpdateGoldLabel()
    {
        MoneyLabel.text = DataManager.Instance.GetGold().ToString("#,###");
    }

    /// <summary>
    /// Refreshes everything that depends on the jewel count: the jewel buddy button, this label and
    /// the shop's jewel label.
    /// </summary>
    public void UpdateJuwelLabel()
    {
        // 젬 버디 Ui 갱신
        BuddyManager.instance.UpdateJewelBuddyBtn();

        JewelLabel.text = DataManager.Instance.GetJewel().ToString("#,###");
        Shop.instance.UpdateShopJewelLabel();
    }

    /// <summary>
    /// Switches to the boss background without touching bgName, so StartChapter's comparison still
    /// reflects the last chapter background it set.
    /// </summary>
    public void ActivebossBG()
    {
        BGImage.sprite = SpriteManager.Instance.GetBackGroundSprite("BossmodeBG");
    }

    /// <summary>
    /// Sets the background from the chapter's stage-sheet row. Unlike StartChapter it does not
    /// clamp nChapter, so callers must pass a valid row index.
    /// </summary>
    public void ReturnBG(int nChapter)
    {
        BGImage.sprite = SpriteManager.Instance.GetBackGroundSprite(DataManager.Instance.stageSheet.dataArray[nChapter].Background);
    }
    /// <summary>
    /// Sets the chapter background only when its name differs from the last one set, refreshes the
    /// stage labels, and asks EnemyManager to create the enemy for that chapter and stage.
    /// </summary>
    public void StartChapter(int nChapter, int nStage, bool bBoss)
    {
        // 플레이어가 채광하는 스테이지는 1000맥시멈 > 그냥 맥시멈 값 아무 값 넣어서 이미 출력되는 스프라이트 전환을 막으려는 것
        if(nChapter > 1000)
        {
            nChapter = 1000;
        }
        // Comparing names avoids reassigning the same sprite. On the first call bgName is null, so
        // the background is always set once.
        if(bgName != DataManager.Instance.stageSheet.dataArray[nChapter].Background )
        {
            BGImage.sprite = SpriteManager.Instance.GetBackGroundSprite(DataManager.Instance.stageSheet.dataArray[nChapter].Background);
            bgName = DataManager.Instance.stageSheet.dataArray[nChapter].Background;
        }
        UpdateStageLabel();

        EnemyManager.Instance.CreateEnemy(nChapter, nStage, bBoss);
    } 

    /// <summary>
    /// Respawns for the stored chapter and stage without touching the background, for callers that
    /// already have the right background showing.
    /// </summary>
    public void StartChapter(bool bBoss)
    {
        UpdateStageLabel();

        EnemyManager.Instance.CreateEnemy(DataManager.Instance.GetCurrentChapter(), DataManager.Instance.GetCurrentStage(), bBoss);
    }

    /// <summary>
    /// Name of the background last set by StartChapter; the other background setters leave it
    /// unchanged.
    /// </summary>
    string bgName;
    /// <summary>
    /// Records clicks for the dialogue coroutines and refreshes the upgrade buttons once per
    /// second.
    /// </summary>
    void Update()
    {
        // Only the press frame is caught, and the flag stays set until a typing coroutine clears
        // it, so one press can satisfy several wait loops that do not clear it in between.
        if (Input.GetMouseButtonDown(0))
        {
            bClick = true;
        }

        // Accumulated time since the last button refresh, reset once it passes one second.
        fBtnUpdateTime += Time.deltaTime;

        if(fBtnUpdateTime > 1)
        {
            fBtnUpdateTime = 0;
            // The buttons are refreshed only while the reinforce page instance exists; the gold
            // buddy button also waits for DataManager.bReady.
            if (ReinforcePage.instance)
            {
                PunchLevelUpBtn.instance.UpdatePunchLevelUpBtn();
                AttackSpeedUpBtn.instance.UpdateSpeedLevelUpBtn();
                CriticalChanceUpBtn.instance.UpdateCriticalChanceLevelUpBtn();
                CriticalRateUpBtn.instance.UpdateCriticalRateLevelUpBtn();
                BunnoCountUpBtn.instance.UpdateBunnoCountLevelUpBtn();
                BunnoTimeUpBtn.instance.UpdateBunnoTimeLevelUp();
                if (DataManager.Instance.bReady) GoldBuddyManager.instance.UpdateBuyBtn();
            }
        }

    }


    /// <summary>
    /// Seconds since the last upgrade button refresh, driven by Update.
    /// </summary>
    float fBtnUpdateTime = 0;
    public int _increaseGoldValue_Abs;
    public float _increaseGoldValue_frame = 0.1f;

    /// <summary>
    /// Set by OnClickSkinClose; tells BossRewardEvent to skip its dialogue and resume play at once.
    /// </summary>
    public bool bEventSkipState = false;
    /// <summary>
    /// Set by both popup close handlers; BossRewardEvent waits on it before going on.
    /// </summary>
    public bool bEventPopupState = false;

    /// <summary>
    /// Opens the skin reward popup and waits until one of the close handlers runs. The skip close
    /// resumes play straight away. The other close plays the skin swap with its effect list, and
    /// for index 2 adds opening and closing dialogue. Index 2 always ends by hiding the boss reward
    /// and returning to main mode. Otherwise it disables the chapter reward or restarts the boss
    /// timer, depending on whether the boss button is showing.
    /// </summary>
    public IEnumerator BossRewardEvent(int nIndex)
    {
        bEventPopupState = false;

        skinCompletePopup.SetActive(true);
        // For index 2 the close object is hidden, which leaves OnClickSkinCompletePopupClose as
        // the path that ends the wait.
        if (nIndex == 2)
        {
            CompleteCloseObj.SetActive(false);
        }
        else
        {
            CompleteCloseObj.SetActive(true);
        }

        // Both close handlers set this flag, and it is reset at the start of each event so a
        // previous close does not end this wait.
        while (!bEventPopupState)
        {
            yield return new WaitForEndOfFrame();
        }


        // The skip flag is cleared before use so the next reward event starts without it.
        if (bEventSkipState)
        {
            bEventSkipState = false;
            DataManager.Instance.bEventState = false;
            // With the boss button hidden, only the reward delay is set. With it showing, the
            // attack, potion timers and punching paused by StopToEvent are switched back on.
            if (!EnemyManager.Instance.bossBtn.activeSelf)
            {
                

                BossModeReward.instance.fTimeDelay = 1f;
            }
            else
            {

                // Attack is resumed only when the player has a current character object; the other
                // managers are checked only for existence.
                if (PlayerManager.Instance && PlayerManager.Instance.currentObj != null)
                {
                    PlayerManager.Instance.SetCharacterAttack(true);
                }

                if (SpeedBtn.instance)
                {
                    SpeedBtn.instance.PotionStopState(true);
                }

                if (BunnoBtn.instance)
                {
                    BunnoBtn.instance.PotionStopState(true);
                }
                if (DropBtn.instance)
                {
                    DropBtn.instance.PotionStopState(true);
                }

                if (PlayerManager.Instance)
                {
                    PlayerManager.Instance.PunchState(true);
                }
            }
            // Yielding null here waits one frame after returning to main mode before the chapter
            // reward or boss timer step below runs.
            if (nIndex == 2)
            {
                BossModeReward.instance.gameObject.SetActive(false);
                GameManager.Instance.ReturnMainMode(screenColor, DataManager.Instance.GetLanguage(75), string.Empty, string.Empty, DataManager.Instance.GetLanguage(73));
                yield return null;
            }
            if (!EnemyManager.Instance.bossBtn.activeSelf)
            {
                BossModeReward.instance.ChapterRewardDisable();
            }
            else if (BossTimeBar.instance)
            {
                BossTimeBar.instance.TimeState(true);
            }
            yield break;
        }
        
        // Index 2 shows an opening line and waits for a click before swapping skins, then shows a
        // second line followed by the effect list.
        if (nIndex == 2)
        {
            textureObjR.SetActive(true);

            SetDialogueBg_Func(true);

            TopLabel.enabled = (true);

            SetDialogueImage_Func(true, "Event01", -640, -360, 1273, 715);
            SetDialogueTextBox_Func(true);
            // Typing clears bClick when it finishes, so the wait below needs a new press.
            yield return SetDialogueLabel_Cor(true, 267);

            // Waits for a press after the opening line before the skin swap starts.
            while (!bClick)
            {
                yield return new WaitForEndOfFrame();
            }

            SkinTexture.enabled  =(true);

            textureObjR.SetActive(false);
            
            // Runs the texture flicker and applies the new skin before the follow-up text.
            yield return SkinChangeEvent(nIndex);

            textureObjR.SetActive(true);

            yield return SetDialogueLabel_Cor(true, 270);
            yield return new WaitForSeconds(0.2f);
            // The effect list also clears bClick when fully typed, so the following wait needs
            // another press.
            yield return SetDialogueSkinEffectLabel_Cor(nIndex);
            yield return new WaitForSeconds(0.1f);
            while (!bClick)
            {
                yield return new WaitForEndOfFrame();
            }

            textureObjR.SetActive(false);
            SkinTexture.enabled  =(false);
            SetDialogueTextBox_Func(false);
            SetDialogueBg_Func(false);
            BossModeReward.instance.fTimeDelay = 1f;
        }
        else
        {
            // Other indices skip the dialogue lines: the background and image are shown, the skins
            // swap, and then only the effect list is typed.
            SetDialogueBg_Func(true);

            TopLabel.enabled  =(true);
            SetDialogueImage_Func(true, "Event01", -640, -360, 1273, 715);

            SkinTexture.enabled =(true); 



            // The text box is opened only after the swap, so the flicker plays without a box over
            // it.
            yield return SkinChangeEvent(nIndex);

            SetDialogueTextBox_Func(true);
            yield return SetDialogueSkinEffectLabel_Cor(nIndex);
            yield return new WaitForSeconds(0.5f);

            while (!bClick)
            {
                yield return new WaitForEndOfFrame();
            }



            SkinTexture.enabled  =(false);
            SetDialogueTextBox_Func(false);
            SetDialogueBg_Func(false);
            // Same resume choice as the skip path: set a reward delay when the boss button is
            // hidden, otherwise switch play back on.
            if (!EnemyManager.Instance.bossBtn.activeSelf)
            {
                BossModeReward.instance.fTimeDelay = 1f;
            }
            else
            {

                if (PlayerManager.Instance && PlayerManager.Instance.currentObj != null)
                {
                    PlayerManager.Instance.SetCharacterAttack(true);
                }

                if (SpeedBtn.instance)
                {
                    SpeedBtn.instance.PotionStopState(true);
                }

                if (BunnoBtn.instance)
                {
                    BunnoBtn.instance.PotionStopState(true);
                }
                if (DropBtn.instance)
                {
                    DropBtn.instance.PotionStopState(true);
                }

                if (PlayerManager.Instance)
                {
                    PlayerManager.Instance.PunchState(true);
                }
            }
           
           
           
        }
        // Hidden here on every non-skip path, after the index-specific steps.
        TopLabel.enabled = false;

        // Index 2 closes the boss reward object and returns to main mode, as in the skip path.
        if (nIndex == 2)
        {
            BossModeReward.instance.gameObject.SetActive(false);
            GameManager.Instance.ReturnMainMode(screenColor, DataManager.Instance.GetLanguage(75), string.Empty, string.Empty, DataManager.Instance.GetLanguage(73));
            yield return null;
        }
        if (!EnemyManager.Instance.bossBtn.activeSelf)
        {
            BossModeReward.instance.ChapterRewardDisable();

        }
        else if (BossTimeBar.instance)
        {
            BossTimeBar.instance.TimeState(true);
        }
        yield return null;
    }
    /// <summary>
    /// Flickers between the current and new skin textures with shrinking gaps, then holds the new
    /// one. The waits add up to 2.5 seconds: 0.5, 0.4, 0.3 and 0.2, then six waits of 0.1, then a
    /// final 0.5. It then equips the skin at nindex through IllustratedBook.
    /// </summary>
    public IEnumerator SkinChangeEvent(int nindex)
    {


        // Both textures are taken from the first sprite of each skin's sprite list, so every skin
        // row needs at least one sprite.
        Texture currentTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[DataManager.Instance.nCurrentCharacterSkinIndex].Skinname)[0].texture;
        Texture nextTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nindex].Skinname)[0].texture;

        // Current skin first, so the flicker always starts from what the player was wearing.
        SkinTexture.mainTexture = currentTexture;
        yield return new WaitForSeconds(0.5f);
        SkinTexture.mainTexture = nextTexture;
        yield return new WaitForSeconds(0.4f);
       
        SkinTexture.mainTexture = currentTexture;
        yield return new WaitForSeconds(0.3f);
        SkinTexture.mainTexture = nextTexture;
        yield return new WaitForSeconds(0.2f);
      
        SkinTexture.mainTexture = currentTexture;
        yield return new WaitForSeconds(0.1f);
        SkinTexture.mainTexture = nextTexture;
        yield return new WaitForSeconds(0.1f);
      
        SkinTexture.mainTexture = currentTexture;
        yield return new WaitForSeconds(0.1f);
        SkinTexture.mainTexture = nextTexture;
        yield return new WaitForSeconds(0.1f);
       
        SkinTexture.mainTexture = currentTexture;
        yield return new WaitForSeconds(0.1f);
        SkinTexture.mainTexture = nextTexture;
        yield return new WaitForSeconds(0.1f);
        // Both of the last two steps show the new texture, so the final 0.6 seconds hold it
        // steady.
        SkinTexture.mainTexture = nextTexture;
        yield return new WaitForSeconds(0.5f);


        // The event state is cleared before the equip calls below run.
        DataManager.Instance.bEventState  =(false);

        // Updates the skin piece, then equips the skin at nindex and applies the change, in that
        // order.
        IllustratedBook.instance.UpdateSkinPiece(nindex);
        IllustratedBook.instance.OnClickEquipBtn2(nindex);
        IllustratedBook.instance.SkinChangeBtnClick();
        DataManager.Instance.BlindSetting(false);
        
        

        yield return null;
    }

    /// <summary>
    /// Plays the boss story dialogue for nIndex. Each case is a short list of steps, and each step
    /// waits for a click before the next. Most cases type one or more dialogue lines, then hide the
    /// box, remove the blind and set EnemyManager.bCor.
    /// </summary>
    public IEnumerator BossStroyEvent(int nIndex)
    {
      
      
        // The blind is shown before any case and is removed in each case's final step.
        DataManager.Instance.BlindSetting(true);
        switch (nIndex)
        {
            // Case 0 alone shows a center message after its dialogue. Its final steps do not clear
            // bClick, so the press that ended the dialogue is still set: the message shows for one
            // second, then hides without waiting for another press.
            case 0:
                for(int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);

                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 264);
                            break;
                        case 1:
                            textureObjR.SetActive(false);
                            DataManager.Instance.BlindSetting(false);
                            SetDialogueTextBox_Func(false);
                            CenterLabel.enabled = true;
                            CenterLabel.text = DataManager.Instance.GetLanguage(265);
                            yield return new WaitForSeconds(1f);
                            break;
                        case 2:
                            CenterLabel.enabled = false;
                            EnemyManager.Instance.bCor = true;
                            break;
                    }
                    // When the step just run typed a line, bClick is clear and a new press is
                    // needed. When it did not, the flag is still set from the previous press and
                    // the loop passes at once.
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 1:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 271);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 272);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 2:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            // A paired call: text ids 275 and 276 go into the upper and lower
                            // labels, at font sizes 32 and 64.
                            yield return SetDialogueLabel_Cor(false, 275, 32, 64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 277);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 280);
                            break;
                        case 1:
                            textureObjR.SetActive(false);
                            yield return SetDialogueLabel_Cor(true, 281);
                            break;
                        case 2:
                            
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 4:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 285, 64);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 286);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 5:
                // Only two steps here: one line, then the close step.
                for (int i = 0; i < 2; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 289);
                            break;
                        case 1:
                            textureObjR.SetActive(false);
                            
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 6:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 658, 64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 659);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 7:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 660);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 661);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 8:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 293);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 294);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 9:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 297, 64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 298);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 10:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 301, 64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 302);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 11:
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            textureObjR.SetActive(true);
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 306);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 307);
                            break;
                        case 2:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;
                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 12:
                for (int i = 0; i < 5; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 650,64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 651);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 652);
                            break;
                        case 3:

                            yield return SetDialogueLabel_Cor(true, 653);
                            break;
                        case 4:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 13:
                for (int i = 0; i < 5; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 654,64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 655);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 656);
                            break;
                        case 3:

                            yield return SetDialogueLabel_Cor(true, 657);
                            break;
                        case 4:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 14:
                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 662, 64);
                            break;
                        case 1:
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 663);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 664);
                            break;
                        case 3:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 15:
                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:

                            SetDialogueTextBox_Func(true);
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 665);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 666, 64);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 667);
                            break;
                        case 3:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            // This case never activates textureObjR and does not hide it in its final step.
            case 16:
                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            yield return SetDialogueLabel_Cor(true, 668);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 669,64);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 670);
                            break;
                        case 3:
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 17:
                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 671);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 672,64);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 673);
                            break;
                        case 3:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 18:
                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 690);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 691);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 692);
                            break;
                        case 3:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
            case 19:
                for (int i = 0; i < 4; i++)
                {
                    switch (i)
                    {
                        case 0:
                            SetDialogueTextBox_Func(true);
                            textureObjR.SetActive(true);
                            yield return SetDialogueLabel_Cor(true, 693);
                            break;
                        case 1:
                            yield return SetDialogueLabel_Cor(true, 694,64);
                            break;
                        case 2:
                            yield return SetDialogueLabel_Cor(true, 695);
                            break;
                        case 3:
                            textureObjR.SetActive(false);
                            SetDialogueTextBox_Func(false);
                            EnemyManager.Instance.bCor = true;
                            DataManager.Instance.BlindSetting(false);
                            break;

                    }
                    while (!bClick)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                break;
        }
        
        
        yield return null;
    }

    /// <summary>
    /// Pauses play for an event: it stops the boss timer if there is one, the three potion timers
    /// and punching, closes the reinforce page and stops character attack. The end of
    /// BossRewardEvent and PunchLevel5Event_Cor switch the same items back on.
    /// </summary>
    public void StopToEvent()
    {
        if (BossTimeBar.instance)
        {
            BossTimeBar.instance.TimeState(false);
        }
        // Unlike the resume code, these calls assume every instance exists.
        BunnoBtn.instance.PotionStopState(false);
        SpeedBtn.instance.PotionStopState(false);
        DropBtn.instance.PotionStopState(false);
        PlayerManager.Instance.PunchState(false);
        ReinforcePage.instance.DisActive();
        PlayerManager.Instance.SetCharacterAttack(false);
    }


    /// <summary>
    /// Starts the punch level 5 event coroutine on this component.
    /// </summary>
    public void PunchLevel5Event()
    {
        StartCoroutine(PunchLevel5Event_Cor());
    }   

    /// <summary>
    /// Runs the punch level 5 event: it saves the boss-hide flag, types three lines, unlocks the
    /// boss button while pointing the check icon at it, types one more line, then removes the blind
    /// and resumes play.
    /// </summary>
    IEnumerator PunchLevel5Event_Cor()
    {
        // Saved first so that Init does not lock the boss button again on the next launch.
        DataManager.Instance.bBossHideCheck = true;
        DataManager.Instance.SaveData(DataManager.Instance.bBossHideCheck, "bBossHideCheck");
        DataManager.Instance.BlindSetting(true);
        for (int i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    textureObjR.SetActive(true);
                    SetDialogueTextBox_Func(true);
                    yield return SetDialogueLabel_Cor(true, 260);
                    break;
                case 1:
                    yield return SetDialogueLabel_Cor(true, 261);
                    break;
                case 2:
                    yield return SetDialogueLabel_Cor(true, 262);
                    break;
                case 3:
                    Debug.Log("보스모드 반투명풀림 클릭 가능");
                    // Reverses the lock set in Init and ClosePrologueEndpopup: the button is
                    // enabled again and its sprite goes back to full alpha.
                    arPrologueDisableSetting[1].GetComponentInChildren<UIButton>().enabled = (true);
                    Color tempcolor = arPrologueDisableSetting[1].GetComponent<UISprite>().color;
                    tempcolor.a = 1;
                    arPrologueDisableSetting[1].GetComponent<UISprite>().color = tempcolor;
                    CheckIcon.GetComponent<CheckIcon>().bUpDown = true;
                    CheckIcon.SetActive(true);
                    // Places the icon 120 units below the boss button, rotated -90 degrees, the
                    // same placement Init uses.
                    CheckIcon.transform.localPosition = new Vector3(BossmodeBtnPosObj.transform.localPosition.x, BossmodeBtnPosObj.transform.localPosition.y - 120, 0);
                    CheckIcon.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    yield return SetDialogueLabel_Cor(true, 263);
                    break;
                // The final step resumes what StopToEvent paused. Because it types no line, bClick
                // is still set from the previous press and the loop ends without waiting.
                case 4:
                    DataManager.Instance.BlindSetting(false);
                    textureObjR.SetActive(false);
                    SetDialogueTextBox_Func(false);
                    PlayerManager.Instance.SetCharacterAttack(true);
                    BunnoBtn.instance.PotionStopState(true);
                    SpeedBtn.instance.PotionStopState(true);
                    DropBtn.instance.PotionStopState(true);
                    PlayerManager.Instance.PunchState(true);
                    if (BossTimeBar.instance)
                    {
                        BossTimeBar.instance.TimeState(true);
                    }
                    break;

            }
            // Shared wait for every step; steps that typed a line have just cleared bClick.
            while (!bClick)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        yield return null;
    }
    /// <summary>
    /// Closes the skin popup and ends BossRewardEvent's wait, so the reward dialogue and skin swap
    /// play.
    /// </summary>
    public void OnClickSkinCompletePopupClose()
    {
        SkinPieceRewardPage.instance.OnCloseSkinReward();
        skinCompletePopup.SetActive(false);
        bEventPopupState = true;
    }

    /// <summary>
    /// Closes the skin popup and also sets the skip flag, so BossRewardEvent resumes play without
    /// the dialogue.
    /// </summary>
    public void OnClickSkinClose()
    {
        SkinPieceRewardPage.instance.OnCloseSkinReward();
        skinCompletePopup.SetActive(false);
        bEventSkipState = true;
        bEventPopupState = true;
    }

    /// <summary>
    /// Waits for GameManager to exist, initializes it, then waits for its init state and
    /// DataManager.bReady, polling every 0.1 seconds. It then sets the localized labels, the boss
    /// button lock and the check icon, and starts either the saved chapter or the prologue.
    /// </summary>
    IEnumerator Init()
    {
        // Polled on a 0.1 second timer rather than each frame, so setup starts up to 0.1 seconds
        // after each condition becomes true.
        while (!GameManager.Instance)
        {
            yield return new WaitForSeconds(0.1f);
        }
        Debug.Log("iosLog! StageManager");
        // GameManager.Init is called here, so the init-state wait below depends on this call.
        GameManager.Instance.Init();

        while (!GameManager.Instance.GetInitState())
        {
            yield return new WaitForSeconds(0.1f);
        }
        // Everything below reads DataManager values, so it has to run after bReady.
        while (!DataManager.Instance.bReady)
        {
            yield return new WaitForSeconds(0.1f);
        }
        ChangeLabel.text = DataManager.Instance.GetLanguage(315);
        completeLabel.text = DataManager.Instance.GetLanguage(314);
        TopLabel.text = DataManager.Instance.GetLanguage(316);
        bEventPopupState = false;
        // A player who has not yet seen the punch level 5 event gets the boss button disabled and
        // at half alpha.
        if (!DataManager.Instance.bBossHideCheck)
        {
            arPrologueDisableSetting[1].GetComponentInChildren<UIButton>().enabled = (false);
            Color tempcolor = arPrologueDisableSetting[1].GetComponent<UISprite>().color;
            tempcolor.a = 0.5f;
            arPrologueDisableSetting[1].GetComponent<UISprite>().color = tempcolor;
        }
        // Points the check icon at the boss button when the first boss mode entry is still false
        // and punch level is at least 5.
        if (!DataManager.Instance.arFirstBossMode[0] && DataManager.Instance.GetPunchLevel() >=5)
        {
            CheckIcon.GetComponent<CheckIcon>().bUpDown = true;
            CheckIcon.transform.localPosition = new Vector3(BossmodeBtnPosObj.transform.localPosition.x, BossmodeBtnPosObj.transform.localPosition.y - 120, 0);
            CheckIcon.transform.localRotation = Quaternion.Euler(0, 0, -90);
            CheckIcon.SetActive(true);
        }
        PrologueEndPopup.transform.GetChild(0).GetComponent<UILabel>().text = DataManager.Instance.GetLanguage(249);
        PrologueEndPopup.transform.GetChild(1).GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(214);
        EnemyManager.Instance.UpdateEnemtSprite();
        // A finished prologue goes straight to the saved chapter. Otherwise the attack-stop
        // watcher and the prologue run side by side.
        if (DataManager.Instance.bPrologue)
        {


            StartChapter(DataManager.Instance.GetCurrentChapter(), DataManager.Instance.GetCurrentStage(),false);
        }
        else if (!DataManager.Instance.bPrologue)
        {
            StartCoroutine(ProloguePunchStop());
            StartCoroutine(StartPrologue());
        }

        // Called after the branch, so both labels are set whether the prologue runs or not.
        Instance.UpdateGoldLabel();
        Instance.UpdateJuwelLabel();
        yield return null;
    }

    /// <summary>
    /// Waits until the player has a current character object, then hides the center label and stops
    /// attacking, so the prologue opens with the character idle.
    /// </summary>
    IEnumerator ProloguePunchStop()
    {
        while (!PlayerManager.Instance.currentObj)
        {
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("프롤로그주먹멈춤");
        Debug.Log("가운데 텍스트 없앰");
        this.CenterLabel.enabled = false;
        PlayerManager.Instance.SetCharacterAttack(false);
        yield return null;
    }

    /// <summary>
    /// Hides every prologue-controlled UI element, then runs the full prologue.
    /// ClosePrologueEndpopup shows them again.
    /// </summary>
    IEnumerator StartPrologue()
    {
        for(int i = 0; i < arPrologueDisableSetting.Length; i++)
        {
            arPrologueDisableSetting[i].SetActive(false);
        }
        Debug.Log("ProlStart");
        yield return Prologue_Cor();
        Debug.Log("prolEnd");
        yield return null;
    }

    /// <summary>
    /// The tutorial as thirteen click-paced steps. Dialogue alternates with two board phases that
    /// need the player to break pooled boards, with a punch upgrade between them. The auto button
    /// is pointed out, and the last step opens the end popup.
    /// </summary>
    IEnumerator Prologue_Cor()
    {
        DataManager.Instance.BlindSetting(true);
        // Each step waits for a click after it runs. Steps that do not type text pass the wait at
        // once, because bClick is still set from the press that ended the step before.
        for (int i = 0; i < 13; i++)
        {
            switch (i)
            {
                case 0:

                    textureObjR.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBackGroundSprite("maid").texture;
                    textureObjR.SetActive(true);
                    SetDialogueBg_Func(true);
                    SetDialogueTextBox_Func(true);
                    // The four floats are x, y, width and height for the image rect.
                    SetDialogueImage_Func(true, "BG99", -250, -27, 500, 300);
                    yield return SetDialogueLabel_Cor(true, 216,32);
                    break;
                case 1:
                    yield return SetDialogueLabel_Cor(true, 217);
                    break;
                case 2:
                    textureObjL.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBackGroundSprite("punch").texture;
                    textureObjL.SetActive(true);
                    // Paired text: ids 218 and 219 go into the upper and lower labels at sizes 64
                    // and 32.
                    yield return SetDialogueLabel_Cor(false, 218, 64,32);
                    break;
                case 3:
                    yield return SetDialogueLabel_Cor(true, 220, 32);
                    break;
                case 4:
                    //막대 이미지 바뀌는것
                    textureObjL.GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetBackGroundSprite("stick").texture;
                    yield return SetDialogueLabel_Cor(true, 221);
                    break;
                case 5:
                    SetDialogueBg_Func(false);
                    textureObjL.SetActive(false);
                    yield return SetDialogueLabel_Cor(true, 222);
                    break;
                case 6:
                    textureObjR.SetActive(false);
                    DataManager.Instance.BlindSetting(false);
                    SetDialogueTextBox_Func(false);
                    CenterLabel.enabled = true;
                    CenterLabel.text = DataManager.Instance.GetLanguage(243);
                    // Attack is turned on before the board step so the player can break the board.
                    PlayerManager.Instance.SetCharacterAttack(true);
                    ////보드랑 몬스터 나옴
                    yield return BoardPrologue_BoardDestroy();
                    break;
                case 7:
                    textureObjR.SetActive(true);

                    DataManager.Instance.BlindSetting(true);
                    CenterLabel.enabled = false;
                    SetDialogueTextBox_Func(true);
                    PlayerManager.Instance.SetCharacterAttack(false);
                    yield return SetDialogueLabel_Cor(true, 223);
                    break;
                case 8:
                    textureObjR.SetActive(false);

                    DataManager.Instance.BlindSetting(false);
                    // Started without waiting, so the gold check icon runs alongside the second
                    // board phase.
                    StartCoroutine(CheckCor());
                    CenterLabel.enabled = true;
                    CenterLabel.text = DataManager.Instance.GetLanguage(246);
                    SetDialogueTextBox_Func(false);
                    PlayerManager.Instance.SetCharacterAttack(true);
                    yield return BoardPrologue_BoardDestroy2();
                    break;
                case 9:
                    textureObjR.SetActive(true);

                    DataManager.Instance.BlindSetting(true);
                    CenterLabel.enabled = false;
                    SetDialogueTextBox_Func(true);
                    PlayerManager.Instance.SetCharacterAttack(false);
                    yield return SetDialogueLabel_Cor(true, 224);
                    break;
                case 10:
                    yield return SetDialogueLabel_Cor(true, 225);
                    break;
                case 11:
                    CheckIcon.GetComponent<CheckIcon>().bUpDown = false;
                    // The icon sits 140 units right of and 15 units above the auto button,
                    // unrotated and with bUpDown false.
                    CheckIcon.transform.localPosition = new Vector3(AutoBtnPos.transform.localPosition.x + 140, AutoBtnPos.transform.localPosition.y + 15, AutoBtnPos.transform.localPosition.z);
                    CheckIcon.SetActive(true);
                    CheckIcon.transform.localRotation = new Quaternion(0, 0, 0, 1);
                    yield return SetDialogueLabel_Cor(false, 232, 32, 64);
                    break;
                case 12:
                    CheckIcon.SetActive(false);
                    textureObjR.SetActive(false);
                    SetDialogueTextBox_Func(false);
                    // The popup is opened while the blind is still shown; ClosePrologueEndpopup
                    // removes the blind when the popup is closed.
                    PrologueEndPopup.SetActive(true);

                    break;

            }
            // After step 12 this wait passes at once, because the last typing step's press is
            // still set, and the coroutine ends.
            while (!bClick)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        // The blind stays on behind the end popup until ClosePrologueEndpopup turns it off.
        DataManager.Instance.BlindSetting(true);



    }

    /// <summary>
    /// Waits until gold is exactly 3, then shows the check icon, using the reinforce button's x and
    /// the boss button's y minus 120. It hides the icon again once gold changes from 3.
    /// </summary>
    IEnumerator CheckCor()
    {
        // Polls every frame on an exact match, so any other gold value keeps this coroutine
        // waiting.
        while(DataManager.Instance.lGold != 3)
        {
            yield return new WaitForEndOfFrame();
        }
        CheckIcon.GetComponent<CheckIcon>().bUpDown = true;
        CheckIcon.SetActive(true);
        CheckIcon.transform.localPosition = new Vector3(ReinforceBtnPosObj.transform.localPosition.x, BossmodeBtnPosObj.transform.localPosition.y - 120, 0);
        CheckIcon.transform.localRotation = Quaternion.Euler(0, 0, -90);
        // The icon stays up only while gold is still 3; any gain or spend hides it.
        while (DataManager.Instance.lGold == 3)
        {
            yield return new WaitForEndOfFrame();
        }
        CheckIcon.SetActive(false);
        yield return null;
    }
    /// <summary>
    /// Becomes true when a prologue board is destroyed. The board coroutines wait for it and reset
    /// it to false before the next wait.
    /// </summary>
    [HideInInspector]
    public bool bBoard = false;
    /// <summary>
    /// The most recent board taken from the pool; each new Get replaces it.
    /// </summary>
    [HideInInspector]
    public GameObject enemyObj;


    /// <summary>
    /// Second board phase: shows prologue element 2, spawns two boards one after the other, then
    /// waits for punch level 2 before closing the reinforce page.
    /// </summary>
    IEnumerator BoardPrologue_BoardDestroy2()
    {
        enemyObj = ObjectPoolManager.Instance.Get("Enemy99");
        enemyObj.GetComponent<PrologueEnemy>().SetMobUISliderr(boardSlider);
        // Re-shown ahead of ClosePrologueEndpopup, which activates the whole array later.
        arPrologueDisableSetting[2].SetActive(true);
        while (!bBoard)
        {
            yield return new WaitForEndOfFrame();
        }
        bBoard = false;

        // The second board is fetched only after the first one sets bBoard, so two boards never
        // share the slider at once.
        enemyObj = ObjectPoolManager.Instance.Get("Enemy99");
        enemyObj.GetComponent<PrologueEnemy>().SetMobUISliderr(boardSlider);
        while (!bBoard)
        {
            yield return new WaitForEndOfFrame();
        }
        bBoard = false;
        // Polled each frame, so the phase does not end until the player has upgraded punch to
        // level 2.
        while (DataManager.Instance.GetPunchLevel() < 2)
        {
            yield return new WaitForEndOfFrame();
        }
        ReinforcePage.instance.DisActive();
        yield return null;
    }

    /// <summary>
    /// First board phase: spawns one pooled board, gives it the shared slider, and waits until it
    /// is destroyed.
    /// </summary>
    IEnumerator BoardPrologue_BoardDestroy()
    {
        enemyObj = ObjectPoolManager.Instance.Get("Enemy99");
        enemyObj.GetComponent<PrologueEnemy>().SetMobUISliderr(boardSlider);
        while (!bBoard)
        {
            yield return new WaitForEndOfFrame();
        }
        bBoard = false;

        yield return null;
    }

    /// <summary>
    /// Shows or hides the dark panel behind the dialogue.
    /// </summary>
    void SetDialogueBg_Func(bool _isActive)
    {
        PrologueBlackPanel.SetActive(_isActive);
    }

    /// <summary>
    /// Shows or hides the dialogue text box.
    /// </summary>
    void SetDialogueTextBox_Func(bool _isActive)
    {
        PrologueTextBox.SetActive(_isActive);
    }

    /// <summary>
    /// Shows the dialogue image from a background sprite and sizes it, or hides it. When active,
    /// the sprite name must resolve and at least four rect values are needed; hiding ignores both.
    /// </summary>
    void SetDialogueImage_Func(bool _isActive, string _spriteName = "", params float[] _rectValueArr)
    {
        if (_isActive)
        {
            PrologueImage.enabled =(true);
            PrologueImage.mainTexture = SpriteManager.Instance.GetBackGroundSprite(_spriteName).texture;
            // NGUI SetRect order is x, y, width and height, e.g. (-640, -360, 1273, 715) covers
            // the screen from its lower-left corner.
            PrologueImage.SetRect(_rectValueArr[0], _rectValueArr[1], _rectValueArr[2], _rectValueArr[3]);
        }
        else
        {
            PrologueImage.enabled = false;
        }
    }
    /// <summary>
    /// Builds a numbered list of the nonzero bonuses in the skin sheet row for nIndex, then types
    /// it into the center label one character per frame, with no touch skip. For example, an attack
    /// rate of 10 and a gold rate of 5 give "1. &lt;129&gt; 10% &lt;130&gt;" and "2. &lt;136&gt; 5%
    /// &lt;130&gt;" on separate lines.
    /// </summary>
    IEnumerator SetDialogueSkinEffectLabel_Cor(int nIndex)
    {
        // Numbering counts only the bonuses actually listed, so skipped zero fields leave no gaps.
        int nEffectCount = 0;
        string szText = string.Empty;
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Attackrate != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(129),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Attackrate,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Attackspeed != 0)
        {
            szText += string.Format("{0}. {1} {2} {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(131),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Attackspeed,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Criticalchance != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(324),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Criticalchance,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        // This field is a string and is compared with "0". Any other value must split into at
        // least two parts, because the first two are read as a range.
        if (DataManager.Instance.characterSkinSheet.dataArray[nIndex].Criticaldmgrat != "0")
        {
            // Splits on space, comma, period, colon, tab or tilde. "150~200" gives "150" and
            // "200", shown as "150~200%"; a value with a decimal point splits at the point too.
            char[] charSplit ={ ' ', ',', '.', ':', '\t','~'};
            string[] arContent = DataManager.Instance.characterSkinSheet.dataArray[nIndex].Criticaldmgrat.Split(charSplit);
            Debug.Log(arContent[0]);
            Debug.Log(arContent[1]);

            szText += string.Format("{0}. {1} {2}~{3}% {4}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(133),
                arContent[0],arContent[1],
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bunnotouch != 0)
        {
            szText += string.Format("{0}. {1} {2} {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(134),
               DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bunnotouch,
                DataManager.Instance.GetLanguage(137));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bunnotime != 0)
        {
            szText += string.Format("{0}. {1} {2} {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(135),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bunnotime,
                DataManager.Instance.GetLanguage(235));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Goldrate != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(136),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Goldrate,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Speedpotiontime != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(138),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Speedpotiontime,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bunnopotiontime != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(139),
               DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bunnopotiontime,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Droppotiontime != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(140),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Droppotiontime, DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Allpotiontime != 0)
        {
            szText += string.Format("{0}. {1} {2}% {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(141),
               DataManager.Instance.characterSkinSheet.dataArray[nIndex].Allpotiontime,
                DataManager.Instance.GetLanguage(130));
            nEffectCount++;
        }
        if(DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bosstime != 0)
        {
            szText += string.Format("{0}. {1} {2} {3}\n",
                (nEffectCount + 1),
                DataManager.Instance.GetLanguage(142),
                DataManager.Instance.characterSkinSheet.dataArray[nIndex].Bosstime,
                DataManager.Instance.GetLanguage(235));
            nEffectCount++;
        }
        // These two skin indices get one more localized line with a fixed "4." number, independent
        // of nEffectCount and with no line break before it.
        if(nIndex == 43)
        {
            szText += string.Format("4." +  DataManager.Instance.GetLanguage(143));
        }
        if(nIndex == 48)
        {
            szText += string.Format("4." + DataManager.Instance.GetLanguage(144));
        }

        PrologueCenterLabel.enabled =(true);
        PrologueUpLabel.enabled =(false);
        PrologueDownLabel.enabled =(false);
        PrologueCenterLabel.text = szText;
        PrologueCenterLabel.fontSize = 32;

        // The built text is set, copied back out and the label emptied, so it can be typed one
        // character per frame.
        string _textCenter = PrologueCenterLabel.text;
        PrologueCenterLabel.text = string.Empty;
        for (int i = 0; i < _textCenter.Length; i++)
        {
            PrologueCenterLabel.text += _textCenter[i];
            yield return new WaitForEndOfFrame();
        }
        // Clearing the flag after typing means the caller's click wait needs a new press.
        bClick = false;
    }

    /// <summary>
    /// Types one localized line into the center label, or, when not single, lines nTextIndex and
    /// nTextIndex + 1 into the upper and lower labels. The font size defaults to 32. If any sizes
    /// are passed, a single line uses the first and a pair needs two. The output is one character
    /// per rendered frame, so a 40-character line takes 40 frames.
    /// </summary>
    IEnumerator SetDialogueLabel_Cor(bool _isSingleText, int nTextIndex, params int[] _fontSize)
    {

        // Reset so that a skip from an earlier line does not carry over into this one.
        _skipTouch = false;
        if (_isSingleText)
        {
            PrologueCenterLabel.enabled =(true);
            PrologueUpLabel.enabled =(false);
            PrologueDownLabel.enabled =(false);
            PrologueCenterLabel.text = DataManager.Instance.GetLanguage(nTextIndex);

            // With no sizes passed, the single line uses 32.
            if (_fontSize.Length == 0)
            {
                PrologueCenterLabel.fontSize = 32;
            }
            else
            {
                PrologueCenterLabel.fontSize = _fontSize[0];
            }

            string _textCenter = PrologueCenterLabel.text;
            PrologueCenterLabel.text = string.Empty;
            for (int i = 0; i < _textCenter.Length; i++)
            {
                // Forcing the skip off for the first seven characters means a touch can only
                // finish a line once at least seven characters are showing.
                if(i<7)
                {
                    _skipTouch = false;
                }
                // After the seventh character, a set skip flag shows the whole line at once and
                // ends the typing.
                if (_skipTouch)
                {
                    // 만약 스크린을 터치할 경우 랜더링 특성상 터치 전 생성 된 텍스트를 지우지 않는방식으로 텍스트 출력함.
                    PrologueCenterLabel.text = _textCenter;
                    break;
                }
                PrologueCenterLabel.text += _textCenter[i];
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            PrologueCenterLabel.enabled =(false);
            PrologueUpLabel.enabled =(true);
            PrologueDownLabel.enabled =(true);
            PrologueUpLabel.text = DataManager.Instance.GetLanguage(nTextIndex);
            // Pairs use two consecutive text ids, so the next id must hold the lower line.
            PrologueDownLabel.text = DataManager.Instance.GetLanguage(nTextIndex + 1);
            
            if (_fontSize.Length == 0)
            {
                PrologueUpLabel.fontSize = 32;
                PrologueDownLabel.fontSize = 32;
            }
            else
            {
                // Sizes map in order: the first to the upper label and the second to the lower,
                // e.g. (64, 32) makes the upper line larger.
                PrologueUpLabel.fontSize = _fontSize[0];
                PrologueDownLabel.fontSize = _fontSize[1];
            }

            bool _textClear = false;   
            string _textUp = PrologueUpLabel.text;
            string _textDown = PrologueDownLabel.text;
            PrologueUpLabel.text = string.Empty;
            PrologueDownLabel.text = string.Empty;

            // The upper line is typed in full before the lower one starts.
            for (int i = 0; i < _textUp.Length; i++)
            {
                if (i < 7)
                {
                    _skipTouch = false;
                }
                if (_skipTouch)
                {
                    // 만약 스크린을 터치할 경우 랜더링 특성상 터치 전 생성 된 텍스트를 지우지 않는방식으로 텍스트 출력함.
                    PrologueUpLabel.text = _textUp;
                    break;
                }
                PrologueUpLabel.text += _textUp[i];
                yield return new WaitForEndOfFrame();
            }
            // The skip flag is reset again for the lower line's first seven characters, so a skip
            // on the upper line does not carry over. The lower line then types normally unless
            // another skip comes.
            for (int i = 0; i < _textDown.Length; i++)
            {
                if (i < 7)
                {
                    _skipTouch = false;
                }
                if (_skipTouch)
                {
                    // 만약 스크린을 터치할 경우 랜더링 특성상 터치 전 생성 된 텍스트를 지우지 않는방식으로 텍스트 출력함.
                    PrologueDownLabel.text = _textDown;
                    break;
                }
                PrologueDownLabel.text += _textDown[i];
                yield return new WaitForEndOfFrame();
            }
        }
        // Cleared only after all text is shown, so a press made during typing does not end the
        // caller's next click wait.
        bClick = false;
    }

}
