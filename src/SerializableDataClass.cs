/*
 * A flat record of a player's saved progress, serializable by JsonUtility and filled and applied
 * by JsonTest. Only public fields of supported types are written, which is why skin pieces are
 * kept as an int array rather than a dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SerializableDataClass
{
    public bool bPrologue;
    public bool bDaily;
    public bool bBossHideCheck;
    public bool bBossModeClicked;
    public bool bAutoTouch;
    public bool bSuperSet1;
    public bool bSuperSet2;
    public bool bSkinSet;
    public int nPunchLevelCountIndex;
    public int nBunnoCountIndex;
    public int nEnemyKillCountIndex;
    public int nBossModeKillCountIndex;
    public int nBossModeChallengeCountIndex;
    public int nPunchCollectCountIndex;
    public int nBunnoUseCount;
    public int nEnemyKillCount;
    public int nBossModKillCount;
    public int nBossModechallengeCount;
    public int nPunchCollectCount;
    public int nSkinCollectCount;
    public int nPotionUseCount;

    public int nCurrentPunchIndex; // 무기 인덱스
    public int nMaxPunchLevel; // 최고 무기 레벨
    public int nMaxPunchIndex; // 최고 무기인덱스
    public int nPunchLevel; // 무기 레벨
    public int nCurrentCharacterSkinIndex; // 현재 스킨 인덱스
    public int nChapter;
    public int nJewel;
    public int nBunnoPotion;
    public int nSpeedPotion;
    public int nDropPotion;

    public int nAttackSpeedLevel;
    public int nCriticalChanceLevel;
    public int nCriticalDamageRateLevel;
    public int nBunnoTouchLevel;
    public int nBunnoTimeSecondLevel;

    public int nBuddy1Number;
    public int nBuddy2Number;

    public int nSkinCollectCountIndex;
    public int nPotionUseCountIndex;

    public int nInitDay;
    public bool hotTime1;
    public bool hotTime2;
    public bool hotTime3;
    public bool snsLinkReward;
    public bool jpReward;
    public int iapPrice;
    public bool vipReward;
    public bool restore;

    public List<int> arPromoIndex;

    public long lGold;

    public bool[] arSkin;

    public bool[] arFirstBossMode;
    public bool[] arBCoupon;
    public string[] DayDataString;

    public string[] sSaveDayString;

    public bool bFaceBookEvent;

    /// <summary>
    /// Holds one entry per row of the character skin sheet; JsonTest converts it to and from
    /// DataManager's dictionary.
    /// </summary>
    public int[] arCharacterSkinPiece;

    /// <summary>
    /// Treats the snapshot as empty when punch level is at most 1 and gold is at most 0. For
    /// example, level 1 with 0 gold returns false, while level 1 with 10 gold, or level 2 with 0
    /// gold, returns true.
    /// </summary>
    public bool CheckValid()
    {
        if (nPunchLevel <= 1 && lGold <= 0)
            return false;

        return true;
    }
}
