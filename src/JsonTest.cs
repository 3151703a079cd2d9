/*
 * Copies game progress between the DataManager singleton and a SerializableDataClass snapshot.
 * GetSaveData copies each field out and returns a copy made by a JsonUtility round trip.
 * SetSaveData copies a snapshot back into DataManager, turns the skin-piece array into a
 * dictionary and saves. Both directions list the same fields and rely on DataManager and its
 * characterSkinSheet being loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JsonTest : MonoBehaviour
{
    /// <summary>
    /// Static access point set in Awake, so callers can reach GetSaveData and SetSaveData without
    /// holding a reference.
    /// </summary>
    public static JsonTest instance;

    void Awake()
    {
        instance = this;
    }
    SerializableDataClass Data;

    void Start()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// Polls every 0.5 seconds, first until DataManager.Instance tests true and then until its
    /// bReady flag is set, and then ends without further work.
    /// </summary>
    IEnumerator Init()
    {
        while(!DataManager.Instance)
        {
            yield return new WaitForSeconds(0.5f);
        }

        while(!DataManager.Instance.bReady)
        {
            yield return new WaitForSeconds(0.5f);
        }


        yield return null;
    }

    /// <summary>
    /// Overwrites DataManager's current progress with jsonObj, which must not be null.
    /// </summary>
    public void SetSaveData(SerializableDataClass jsonObj)
    {
        LoadDate(jsonObj);
    }

    /// <summary>
    /// Most fields are assigned directly. Levels go through DataManager's Set methods, the
    /// counterparts of the Get methods in GetSaveData, and punch level goes through
    /// SetPunchLevelServer. Arrays and the promo list are assigned by reference, so DataManager
    /// then shares them with jsonObj.
    /// </summary>
    void LoadDate(SerializableDataClass jsonObj)
    {
        DataManager.Instance.arBCoupon = jsonObj.arBCoupon;
        DataManager.Instance.arFirstBossMode = jsonObj.arFirstBossMode;
        DataManager.Instance.arSkin = jsonObj.arSkin;
        DataManager.Instance.bAutoTouch = jsonObj.bAutoTouch;
        DataManager.Instance.bBossHideCheck = jsonObj.bBossHideCheck;
        DataManager.Instance.bBossModeClicked = jsonObj.bBossModeClicked;
        DataManager.Instance.bDaily = jsonObj.bDaily;
        DataManager.Instance.bPrologue = jsonObj.bPrologue;
        DataManager.Instance.bSkinSet = jsonObj.bSkinSet;
        DataManager.Instance.bSuperSet1 = jsonObj.bSuperSet1;
        DataManager.Instance.bSuperSet2 = jsonObj.bSuperSet2;
        DataManager.Instance.DayDataString = jsonObj.DayDataString;
        DataManager.Instance.lGold = jsonObj.lGold;
        DataManager.Instance.SetAttackSeedLevel(jsonObj.nAttackSpeedLevel);
        DataManager.Instance.nBossModechallengeCount = jsonObj.nBossModechallengeCount;
        DataManager.Instance.nBossModeChallengeCountIndex = jsonObj.nBossModeChallengeCountIndex;
        DataManager.Instance.nBossModeKillCountIndex = jsonObj.nBossModeKillCountIndex;
        DataManager.Instance.nBossModKillCount = jsonObj.nBossModKillCount;
        DataManager.Instance.nBuddy1Number = jsonObj.nBuddy1Number;
        DataManager.Instance.nBuddy2Number = jsonObj.nBuddy2Number;
        DataManager.Instance.nBunnoCountIndex = jsonObj.nBunnoCountIndex;
        DataManager.Instance.nBunnoPotion = jsonObj.nBunnoPotion;
        DataManager.Instance.SetBunnoTimeLevel(jsonObj.nBunnoTimeSecondLevel);
        DataManager.Instance.SetBunnoTouchLevel(jsonObj.nBunnoTouchLevel);
        DataManager.Instance.nBunnoUseCount = jsonObj.nBunnoUseCount;
        DataManager.Instance.nChapter = jsonObj.nChapter;
        DataManager.Instance.SetCriticalChanceLevel(jsonObj.nCriticalChanceLevel);
        DataManager.Instance.SetCriticalRateLevel(jsonObj.nCriticalDamageRateLevel);
        DataManager.Instance.nCurrentCharacterSkinIndex = jsonObj.nCurrentCharacterSkinIndex;
        DataManager.Instance.nCurrentPunchIndex = jsonObj.nCurrentPunchIndex;
        DataManager.Instance.nDropPotion = jsonObj.nDropPotion;
        DataManager.Instance.nEnemyKillCount = jsonObj.nEnemyKillCount;
        DataManager.Instance.nEnemyKillCountIndex = jsonObj.nEnemyKillCountIndex;
        DataManager.Instance.nJewel = jsonObj.nJewel;
        DataManager.Instance.nMaxPunchIndex = jsonObj.nMaxPunchIndex;
        DataManager.Instance.nMaxPunchLevel = jsonObj.nMaxPunchLevel;
        DataManager.Instance.nPotionUseCount = jsonObj.nPotionUseCount;
        DataManager.Instance.nPotionUseCountIndex = jsonObj.nPotionUseCountIndex;
        DataManager.Instance.nInitDay = jsonObj.nInitDay;
        DataManager.Instance.hotTime1 = jsonObj.hotTime1;
        DataManager.Instance.hotTime2 = jsonObj.hotTime2;
        DataManager.Instance.hotTime3 = jsonObj.hotTime3;
        DataManager.Instance.snsLinkReward = jsonObj.snsLinkReward;
        DataManager.Instance.jpReward = jsonObj.jpReward;
        DataManager.Instance.iapPrice = jsonObj.iapPrice;
        DataManager.Instance.vipReward = jsonObj.vipReward;
        DataManager.Instance.restore = jsonObj.restore;
        DataManager.Instance.arPromoIndex = jsonObj.arPromoIndex;
        DataManager.Instance.nPunchCollectCount = jsonObj.nPunchCollectCount;
        DataManager.Instance.nPunchCollectCountIndex = jsonObj.nPunchCollectCountIndex;
        DataManager.Instance.SetPunchLevelServer(jsonObj.nPunchLevel);
        DataManager.Instance.nPunchLevelCountIndex = jsonObj.nPunchLevelCountIndex;
        DataManager.Instance.nSkinCollectCount = jsonObj.nSkinCollectCount;
        DataManager.Instance.nSkinCollectCountIndex = jsonObj.nSkinCollectCountIndex;
        DataManager.Instance.nSpeedPotion = jsonObj.nSpeedPotion;


        // sSaveDayString is taken from DataManager's own words field, not from the snapshot;
        // jsonObj.sSaveDayString and bFaceBookEvent are not read here.
        DataManager.Instance.sSaveDayString = DataManager.Instance.words;


        // The skin sheet's row count sets the size of the conversion, so the sheet must be loaded
        // first. GetSaveData uses the same length, so both directions agree.
        int characterSkinSheetDataArrayLength = DataManager.Instance.characterSkinSheet.dataArray.Length;
        DataManager.Instance.dicCharacterSkinPiece = DataManager.Instance.ConvertArrayToDictionary(jsonObj.arCharacterSkinPiece, characterSkinSheetDataArrayLength);

        // Called once at the end, after every field and the skin dictionary are in place.
        DataManager.Instance.SaveData(true);
    }

    /// <summary>
    /// Builds the snapshot field by field. bFaceBookEvent and sSaveDayString are left at their
    /// defaults.
    /// </summary>
    public SerializableDataClass GetSaveData()
    {
        SerializableDataClass jsonObj = new SerializableDataClass();

        jsonObj.arBCoupon = DataManager.Instance.arBCoupon;
        jsonObj.arFirstBossMode = DataManager.Instance.arFirstBossMode;
        jsonObj.arSkin = DataManager.Instance.arSkin;
        jsonObj.bAutoTouch = DataManager.Instance.bAutoTouch;
        jsonObj.bBossHideCheck = DataManager.Instance.bBossHideCheck;
        jsonObj.bBossModeClicked = DataManager.Instance.bBossModeClicked;
        jsonObj.bDaily = DataManager.Instance.bDaily;
        jsonObj.bPrologue = DataManager.Instance.bPrologue;
        jsonObj.bSkinSet = DataManager.Instance.bSkinSet;
        jsonObj.bSuperSet1 = DataManager.Instance.bSuperSet1;
        jsonObj.bSuperSet2 = DataManager.Instance.bSuperSet2;
        jsonObj.DayDataString = DataManager.Instance.DayDataString;
        jsonObj.lGold = DataManager.Instance.lGold;
        jsonObj.nAttackSpeedLevel = DataManager.Instance.GetAttackSpeedLevel();
        jsonObj.nBossModechallengeCount = DataManager.Instance.nBossModechallengeCount;
        jsonObj.nBossModeChallengeCountIndex = DataManager.Instance.nBossModeChallengeCountIndex;
        jsonObj.nBossModeKillCountIndex = DataManager.Instance.nBossModeKillCountIndex;
        jsonObj.nBossModKillCount = DataManager.Instance.nBossModKillCount;
        jsonObj.nBuddy1Number = DataManager.Instance.nBuddy1Number;
        jsonObj.nBuddy2Number = DataManager.Instance.nBuddy2Number;
        jsonObj.nBunnoCountIndex = DataManager.Instance.nBunnoCountIndex;
        jsonObj.nBunnoPotion = DataManager.Instance.nBunnoPotion;
        jsonObj.nBunnoTimeSecondLevel = DataManager.Instance.GetBunnoTimeLevel();
        jsonObj.nBunnoTouchLevel = DataManager.Instance.GetBunnoTouchLevel();
        jsonObj.nBunnoUseCount = DataManager.Instance.nBunnoUseCount;
        jsonObj.nChapter = DataManager.Instance.nChapter;
        jsonObj.nCriticalChanceLevel = DataManager.Instance.GetCriticalChanceLevel();
        jsonObj.nCriticalDamageRateLevel = DataManager.Instance.GetCriticalRateLevel();
        jsonObj.nCurrentCharacterSkinIndex = DataManager.Instance.nCurrentCharacterSkinIndex;
        jsonObj.nCurrentPunchIndex = DataManager.Instance.nCurrentPunchIndex;
        jsonObj.nDropPotion = DataManager.Instance.nDropPotion;
        jsonObj.nEnemyKillCount = DataManager.Instance.nEnemyKillCount;
        jsonObj.nEnemyKillCountIndex = DataManager.Instance.nEnemyKillCountIndex;
        jsonObj.nJewel = DataManager.Instance.nJewel;
        jsonObj.nMaxPunchIndex = DataManager.Instance.nMaxPunchIndex;
        jsonObj.nMaxPunchLevel = DataManager.Instance.nMaxPunchLevel;
        jsonObj.nPotionUseCount = DataManager.Instance.nPotionUseCount;
        jsonObj.nPotionUseCountIndex = DataManager.Instance.nPotionUseCountIndex;
        jsonObj.nInitDay = DataManager.Instance.nInitDay;
        jsonObj.hotTime1 = DataManager.Instance.hotTime1;
        jsonObj.hotTime2 = DataManager.Instance.hotTime2;
        jsonObj.hotTime3 = DataManager.Instance.hotTime3;
        jsonObj.snsLinkReward = DataManager.Instance.snsLinkReward;
        jsonObj.jpReward = DataManager.Instance.jpReward;
        jsonObj.iapPrice = DataManager.Instance.iapPrice;
        jsonObj.vipReward = DataManager.Instance.vipReward;
        jsonObj.restore = DataManager.Instance.restore;
        jsonObj.arPromoIndex = DataManager.Instance.arPromoIndex;
        jsonObj.nPunchCollectCount = DataManager.Instance.nPunchCollectCount;
        jsonObj.nPunchCollectCountIndex = DataManager.Instance.nPunchCollectCountIndex;
        jsonObj.nPunchLevel = DataManager.Instance.GetPunchLevel();
        jsonObj.nPunchLevelCountIndex = DataManager.Instance.nPunchLevelCountIndex;
        jsonObj.nSkinCollectCount = DataManager.Instance.nSkinCollectCount;
        jsonObj.nSkinCollectCountIndex = DataManager.Instance.nSkinCollectCountIndex;
        jsonObj.nSpeedPotion = DataManager.Instance.nSpeedPotion;

        
        int characterSkinSheetDataArrayLength = DataManager.Instance.characterSkinSheet.dataArray.Length;
        // Flattens the skin-piece dictionary into an array sized by the skin sheet, because
        // JsonUtility cannot serialize a Dictionary.
        jsonObj.arCharacterSkinPiece = DataManager.Instance.ConvertDictionryToArray(DataManager.Instance.dicCharacterSkinPiece, characterSkinSheetDataArrayLength);
        
        
        // The ToJson and FromJson round trip returns a new object with its own arrays and list.
        // The snapshot therefore no longer shares references with DataManager, and later game
        // changes do not alter it.
        return JsonUtility.FromJson<SerializableDataClass>(JsonUtility.ToJson(jsonObj));
    }

}
