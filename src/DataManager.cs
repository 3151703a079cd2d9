/*
 * The game's data: the sheets (read from CSV under Resources/Sheets), the player's saved values,
 * the upgrade levels with their costs, the language lookup and the full-screen blocker. Awake
 * reads the sheets and every saved value (Easy Save 2, "File.txt?tag=<field name>"), then sets
 * bReady. A value never saved keeps its starting value below.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class DataManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts' Awake may find it null if they run first; bReady tells
	/// callers when the saved values are in.
	/// </summary>
	public static DataManager Instance;

	/// <summary>
	/// GetLanguage and GetPunchName pick a sheet column from this; E_ENG and any other value take
	/// the default English column.
	/// </summary>
	public enum ELANGUAGE { E_KOR, E_ENG, E_JP, E_CN, E_TW }
	// The values are language-sheet row ids.
	public enum COMMON_LANGUAGE_DICTIONARY_TABLE { CANCEL = 707, TEXT_494 = 494, TEXT_498 = 498 }
	/// <summary>
	/// These two row ids are 696 and 697.
	/// </summary>
	public enum NOTICE_LANGUAGE_DICTIONARY_TABLE { RESTART_SYSEM_TEXT = 696, RESTART_GAME_TTEXT = 697 }
	/// <summary>
	/// Only the first member is numbered; the other eight follow one by one, so MENU_192_EDIT is
	/// row 706.
	/// </summary>
	public enum MENU_DICTIONARY_TABLE { MENU_184_EDIT = 698, MENU_185_EDIT, MENU_186_EDIT, MENU_187_EDIT, MENU_188_EDIT, MENU_189_EDIT, MENU_190_EDIT, MENU_191_EDIT, MENU_192_EDIT }

	/// <summary>
	/// Set only as the last step of Awake, after the sheets, every saved value and the date check.
	/// </summary>
	[HideInInspector] public bool bReady;

	/// <summary>
	/// Shown and hidden by both BlindSetting overloads.
	/// </summary>
	public GameObject BlindObject;
	/// <summary>
	/// CloseAllPopup deactivates each entry; an empty array closes nothing.
	/// </summary>
	public GameObject[] arPopup = new GameObject[0];

	/// <summary>
	/// Built in Awake before any saved value is read, because the skin sheet's row count sizes
	/// arSkin and the piece dictionary.
	/// </summary>
	[HideInInspector] public stagesheet stageSheet;
	[HideInInspector] public charactersheet characterSheet;
	[HideInInspector] public characterskinsheet characterSkinSheet;
	[HideInInspector] public bossmodesheet bossmodeSheet;
	[HideInInspector] public languagesheet languageSheet;

	// Caps of the upgrade levels (the rows of the character sheet reach each cap).
	const int MAX_PUNCH = 1600, MAX_SPEED = 100, MAX_CRITICAL_CHANCE = 10, MAX_CRITICAL_RATE = 10, MAX_BUNNO_TOUCH = 10, MAX_BUNNO_TIME = 30;
	/// <summary>
	/// GetBossTimer returns this alone; fAddBossTime is not added to it here.
	/// </summary>
	const float BOSS_TIME = 30f;

	// Punch number (1-based) -> character-sheet row (= the punch level that unlocks it).
	[HideInInspector] public int[] arPunchIndex = { 0, 1, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500 };

	// Saved values, each under its own name.
	[HideInInspector] public ELANGUAGE languageType;
	/// <summary>
	/// Spent only through PayLevelUp in this code, which saves it and reports the cost to GoldPaid.
	/// </summary>
	[HideInInspector] public long lGold;
	/// <summary>
	/// Each name below must also appear, spelled the same, in arSaveKey; Field finds the field by
	/// that string.
	/// </summary>
	[HideInInspector] public int nJewel, nBunnoPotion, nSpeedPotion, nDropPotion, iapPrice, nRewardIndex, nInitDay;
	/// <summary>
	/// Private, yet loaded and saved like the public ones because Field also searches non-public
	/// fields; a value never saved keeps 1 for the punch level and 0 for the others.
	/// </summary>
	int nPunchLevel = 1, nAttackSpeedLevel, nCriticalChanceLevel, nCriticalDamageRateLevel, nBunnoTouchLevel, nBunnoTimeSecondLevel;
	// A chapter starts at stage 0, as a new chapter does after its boss (Enemy.cs) or boss mode (GameManager.cs).
	int nStage;
	/// <summary>
	/// These start at 1, so a new player has chapter 1 and the first punch, which is arPunchIndex
	/// row 1.
	/// </summary>
	[HideInInspector] public int nChapter = 1, nMaxPunchLevel = 1, nMaxPunchIndex = 1, nCurrentPunchIndex = 1, nCurrentCharacterSkinIndex;
	[HideInInspector] public int nBuddy1Number, nBuddy2Number;
	[HideInInspector] public int nBunnoUseCount, nEnemyKillCount, nBossModKillCount, nBossModechallengeCount, nPunchCollectCount, nSkinCollectCount, nPotionUseCount;
	[HideInInspector] public int nPunchLevelCountIndex, nBunnoCountIndex, nEnemyKillCountIndex, nBossModeKillCountIndex, nBossModeChallengeCountIndex, nPunchCollectCountIndex, nSkinCollectCountIndex, nPotionUseCountIndex;
	[HideInInspector] public bool bPrologue, bDaily, bBossHideCheck, bBossModeClicked, bAutoTouch, bSkinSet, bSuperSet1, bSuperSet2, bReviewState, bInterstitial, restore;
	[HideInInspector] public bool hotTime1, hotTime2, hotTime3, snsLinkReward, jpReward, vipReward;
	[HideInInspector] public bool bAudioSound = true, bMainBG = true, bRedPotionAutoState, bBluePotionAutoState, bYellowPotionAutoState;
	/// <summary>
	/// Awake makes arSkin one entry per skin sheet row with skin 0 owned, but a saved array
	/// replaces it whole, keeping the saved length.
	/// </summary>
	[HideInInspector] public bool[] arSkin, arFirstBossMode = new bool[20], arBCoupon = new bool[10];
	[HideInInspector] public string[] DayDataString = { "", "" }, sSaveDayString = { "", "" };
	/// <summary>
	/// Saved and loaded through the generic Easy Save calls with the type List&lt;int&gt;.
	/// </summary>
	[HideInInspector] public List<int> arPromoIndex = new List<int>();
	/// <summary>
	/// Skin index to pieces owned; it has no key in arSaveKey and is stored as an int array under
	/// "arCharacterSkinPiece".
	/// </summary>
	[HideInInspector] public Dictionary<int, int> dicCharacterSkinPiece;

	// Not saved: today's date parts ([1] is the day), the running skin event, the cheat switch.
	[HideInInspector] public string[] words;
	/// <summary>
	/// Written by TimeReset on every Awake and never saved.
	/// </summary>
	[HideInInspector] public bool bEventState, bSkinCheat;

	// Bonuses of the equipped skin (IllustratedBook) and of the free buddies (FreeBuddy).
	[HideInInspector] public float fAddAttackRate, fAddAttackSpeed, fAddCriticalChance, fAddBunnoTime, fAddGoldRat, fAddBossTime;
	/// <summary>
	/// Potion time bonuses in seconds; BunnoBtn passes fAddBunnoPotionTime to StartTime.
	/// </summary>
	[HideInInspector] public float fAddSpeedPotionTime, fAddBunnoPotionTime, fAddDropPotionTime, fAddAllPotionTime;
	[HideInInspector] public int nAddBunnoTouch;
	[HideInInspector] public string sAddCriticalDmgRat = "0";
	[HideInInspector] public float fAddBuddyAttackRate, fAddBuddyCriticalRat, fAddBuddyGoldRat, fAddBuddyAllPotion;

	/// <summary>
	/// The order in which Awake loads and SaveData(bool) saves; each string must name a DataManager
	/// field, or Field returns null and the save loop fails on it.
	/// </summary>
	static readonly string[] arSaveKey = {
		"languageType", "lGold", "nJewel", "nBunnoPotion", "nSpeedPotion", "nDropPotion", "iapPrice", "nRewardIndex", "nInitDay",
		"nPunchLevel", "nAttackSpeedLevel", "nCriticalChanceLevel", "nCriticalDamageRateLevel", "nBunnoTouchLevel", "nBunnoTimeSecondLevel",
		"nStage", "nChapter", "nMaxPunchLevel", "nMaxPunchIndex", "nCurrentPunchIndex", "nCurrentCharacterSkinIndex", "nBuddy1Number", "nBuddy2Number",
		"nBunnoUseCount", "nEnemyKillCount", "nBossModKillCount", "nBossModechallengeCount", "nPunchCollectCount", "nSkinCollectCount", "nPotionUseCount",
		"nPunchLevelCountIndex", "nBunnoCountIndex", "nEnemyKillCountIndex", "nBossModeKillCountIndex", "nBossModeChallengeCountIndex",
		"nPunchCollectCountIndex", "nSkinCollectCountIndex", "nPotionUseCountIndex",
		"bPrologue", "bDaily", "bBossHideCheck", "bBossModeClicked", "bAutoTouch", "bSkinSet", "bSuperSet1", "bSuperSet2", "bReviewState", "bInterstitial", "restore",
		"hotTime1", "hotTime2", "hotTime3", "snsLinkReward", "jpReward", "vipReward",
		"bAudioSound", "bMainBG", "bRedPotionAutoState", "bBluePotionAutoState", "bYellowPotionAutoState",
		"arSkin", "arFirstBossMode", "arBCoupon", "DayDataString", "sSaveDayString", "arPromoIndex" };

	/// <summary>
	/// Sheets come first, then saved values overwrite the starting ones, then the skin pieces, then
	/// TimeReset, so the date check sees the saved bDaily and DayDataString.
	/// </summary>
	void Awake()
	{
		Instance = this;

		stageSheet = new stagesheet();
		characterSheet = new charactersheet();
		characterSkinSheet = new characterskinsheet();
		bossmodeSheet = new bossmodesheet();
		languageSheet = new languagesheet();

		int nSkinCount = characterSkinSheet.dataArray.Length;
		arSkin = new bool[nSkinCount];
		arSkin[0] = true;
		// Every skin starts with zero pieces until a saved array is found.
		dicCharacterSkinPiece = ConvertArrayToDictionary(null, nSkinCount);

		// Keys missing from the save are skipped, so new fields keep their starting values on old
		// saves.
		foreach (string key in arSaveKey)
		{
			if (ES2.Exists(Tag(key)))
			{
				FieldInfo field = Field(key);
				// The field's declared type picks the generic argument, e.g. lGold becomes
				// Load<long>; the static method takes null as its target and SetValue stores the
				// boxed result.
				field.SetValue(this, Es2("Load", 1).MakeGenericMethod(field.FieldType).Invoke(null, new object[] { Tag(key) }));
			}
		}
		// A saved array shorter than the sheet gets zeros for the new skins; a longer one is cut
		// to the sheet's count.
		if (ES2.Exists(Tag("arCharacterSkinPiece")))
			dicCharacterSkinPiece = ConvertArrayToDictionary(ES2.Load<int[]>(Tag("arCharacterSkinPiece")), nSkinCount);

		TimeReset();
		bReady = true;
	}

	/// <summary>
	/// Saves only when the app pauses; resuming saves nothing.
	/// </summary>
	void OnApplicationPause(bool bPause)
	{
		if (bPause)
			SaveData(true);
	}

	void OnApplicationQuit()
	{
		SaveData(true);
	}

	/// <summary>
	/// All values share one file, each under its own tag, e.g. "lGold" becomes
	/// "File.txt?tag=lGold".
	/// </summary>
	static string Tag(string key)
	{
		return "File.txt?tag=" + key;
	}

	// Easy Save 2's generic Load<T>(path) or Save<T>(value, path), for a field's type.
	static MethodInfo Es2(string name, int nParam)
	{
		// Load is matched with one parameter (path) and Save with two (value, path); First takes
		// the first matching overload and throws if none matches.
		return typeof(ES2).GetMethods().First(m => m.Name == name && m.IsGenericMethodDefinition && m.GetParameters().Length == nParam);
	}

	static FieldInfo Field(string key)
	{
		// Returns null when no field has that exact name.
		return typeof(DataManager).GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	/// <summary>
	/// T comes from the argument, so the key must be the field's name and the value its type, or
	/// Awake loads a mismatched value into that field.
	/// </summary>
	public void SaveData<T>(T value, string key)
	{
		ES2.Save<T>(value, Tag(key));
	}

	// Saves every value (after the prologue and after a restore from the server).
	public void SaveData(bool bAll)
	{
		// Each field is saved with its declared type, the same type Awake asks Load for.
		foreach (string key in arSaveKey)
		{
			FieldInfo field = Field(key);
			Es2("Save", 2).MakeGenericMethod(field.FieldType).Invoke(null, new object[] { field.GetValue(this), Tag(key) });
		}
		// The dictionary goes out as an array, one entry per skin sheet row.
		SaveData(ConvertDictionryToArray(dicCharacterSkinPiece, characterSkinSheet.dataArray.Length), "arCharacterSkinPiece");
	}

	/// <summary>
	/// Fills keys 0 to nLength-1; e.g. arValue {3,5} with nLength 4 gives {0:3, 1:5, 2:0, 3:0}, and
	/// null gives all zeros.
	/// </summary>
	public Dictionary<int, int> ConvertArrayToDictionary(int[] arValue, int nLength)
	{
		Dictionary<int, int> dic = new Dictionary<int, int>();
		for (int i = 0; i < nLength; i++)
			dic[i] = (arValue != null && i < arValue.Length) ? arValue[i] : 0;
		return dic;
	}

	/// <summary>
	/// TryGetValue writes 0 for a missing key, so a dictionary {0:3} with nLength 3 gives {3,0,0}.
	/// </summary>
	public int[] ConvertDictionryToArray(Dictionary<int, int> dic, int nLength)
	{
		int[] arValue = new int[nLength];
		for (int i = 0; i < nLength; i++)
			dic.TryGetValue(i, out arValue[i]);
		return arValue;
	}

	// Today's date parts; a day other than the one of the last daily reward makes the daily reward ready.
	public void TimeReset()
	{
		System.DateTime now = System.DateTime.Now;
		// words[0] is the year and words[1] the eight-digit year-month-day; only words[1] is
		// compared.
		words = new string[] { now.ToString("yyyy"), now.ToString("yyyyMMdd") };
		// Only sets bDaily; it stays set until other code clears it and stores the day in
		// DayDataString.
		if (DayDataString[1] != words[1] && !bDaily)
		{
			bDaily = true;
			SaveData(bDaily, "bDaily");
		}
	}

	/// <summary>
	/// Saves every value before quitting so nothing since the last single save is lost.
	/// </summary>
	public void RestartAppForAOS()
	{
		SaveData(true);
		Application.Quit();
	}

	public void BlindSetting(bool bState)
	{
		BlindObject.SetActive(bState);
	}

	public void BlindSetting(bool bState, bool bAd)
	{
		BlindSetting(bState);
	}

	public void CloseAllPopup()
	{
		foreach (GameObject popup in arPopup)
			popup.SetActive(false);
	}

	// ---- Language ----
	public string GetLanguage(int nIndex)
	{
		// nIndex is a row of the language sheet; an index outside it throws.
		languagesheetData row = languageSheet.dataArray[nIndex];
		switch (languageType)
		{
			case ELANGUAGE.E_KOR: return row.Kor;
			case ELANGUAGE.E_JP: return row.Jp;
			case ELANGUAGE.E_CN: return row.Cn;
			case ELANGUAGE.E_TW: return row.Tw;
			default: return row.Eng;
		}
	}

	/// <summary>
	/// Each enum value is its row id, so these just cast and look up.
	/// </summary>
	public string GetLanguage(COMMON_LANGUAGE_DICTIONARY_TABLE eText) { return GetLanguage((int)eText); }
	public string GetLanguage(NOTICE_LANGUAGE_DICTIONARY_TABLE eText) { return GetLanguage((int)eText); }
	public string GetLanguage(MENU_DICTIONARY_TABLE eText) { return GetLanguage((int)eText); }

	// ---- Currency and potions ----
	public long GetGold() { return lGold; }
	public int GetJewel() { return nJewel; }

	public void AddJewel(int nCount)
	{
		nJewel += nCount;
		SaveData(nJewel, "nJewel");
	}

	/// <summary>
	/// Each adds and saves only its own key; the overloads with no argument add one.
	/// </summary>
	public void AddBunnoPotion(int nCount) { nBunnoPotion += nCount; SaveData(nBunnoPotion, "nBunnoPotion"); }
	public void AddSpeedPotion(int nCount) { nSpeedPotion += nCount; SaveData(nSpeedPotion, "nSpeedPotion"); }
	public void AddDropPotion(int nCount) { nDropPotion += nCount; SaveData(nDropPotion, "nDropPotion"); }
	public void AddBunnoPotion() { AddBunnoPotion(1); }
	public void AddSpeedPotion() { AddSpeedPotion(1); }
	public void AddDropPotion() { AddDropPotion(1); }

	// ---- Upgrades: row = level of the character sheet ----
	charactersheetData Row(int nLevel) { return characterSheet.dataArray[nLevel]; }

	// What the other managers show of a level-up (DataManagerViews.cs).
	partial void GoldPaid(long lCost);
	/// <summary>
	/// Their bodies, in DataManagerViews.cs, refresh the views and check each manager exists first.
	/// </summary>
	partial void MaxPunchLevelRaised();
	partial void PunchOpened(int nPunchIndex);
	partial void AttackSpeedChanged();
	partial void BunnoTouchChanged();
	partial void SkinGained();

	// Pays the cost when the gold covers it and the level is under its cap; tells whether it did.
	bool PayLevelUp(int nLevel, int nMax, long lCost)
	{
		// The cap is checked before the gold; gold exactly equal to the cost pays and leaves 0.
		if (nLevel >= nMax || lGold < lCost)
			return false;
		lGold -= lCost;
		// Saved before GoldPaid, so the labels it refreshes show the stored amount.
		SaveData(lGold, "lGold");
		GoldPaid(lCost);
		return true;
	}

	public int GetPunchLevel() { return nPunchLevel; }
	public long GetPunchLevelUpCost() { return Row(nPunchLevel).Levelupgoldcost; }
	public long GetPunchDamage() { return Row(nPunchLevel).Currentdmg; }
	/// <summary>
	/// Takes any row, e.g. an arPunchIndex entry, not just the current level.
	/// </summary>
	public string GetPunchName(int nRow)
	{
		charactersheetData row = Row(nRow);
		switch (languageType)
		{
			case ELANGUAGE.E_KOR: return row.Punchnamekor;
			case ELANGUAGE.E_JP: return row.Punchnamejp;
			case ELANGUAGE.E_CN: return row.Punchnamecn;
			case ELANGUAGE.E_TW: return row.Punchnametw;
			default: return row.Punchnameeng;
		}
	}
	/// <summary>
	/// Sets the level with no cost or cap check and leaves nMaxPunchLevel and nMaxPunchIndex
	/// unchanged.
	/// </summary>
	public void SetPunchLevelServer(int nLevel) { nPunchLevel = nLevel; SaveData(nPunchLevel, "nPunchLevel"); }

	/// <summary>
	/// E.g. level 99 to 100 with nMaxPunchIndex 1: nMaxPunchLevel becomes 100, but only row 2's 100
	/// is checked after row 1, so a jump opens one punch per call.
	/// </summary>
	public void PunchLevelUp()
	{
		if (!PayLevelUp(nPunchLevel, MAX_PUNCH, GetPunchLevelUpCost()))
			return;
		nPunchLevel++;
		SaveData(nPunchLevel, "nPunchLevel");
		// After a server set lowered the level, leveling back up below the old maximum raises
		// nothing.
		if (nPunchLevel > nMaxPunchLevel)
		{
			nMaxPunchLevel = nPunchLevel;
			SaveData(nMaxPunchLevel, "nMaxPunchLevel");
			MaxPunchLevelRaised();
		}
		// A new punch opens at the level its row names.
		if (nMaxPunchIndex + 1 < arPunchIndex.Length && nMaxPunchLevel >= arPunchIndex[nMaxPunchIndex + 1])
		{
			nMaxPunchIndex++;
			nPunchCollectCount++;
			SaveData(nMaxPunchIndex, "nMaxPunchIndex");
			SaveData(nPunchCollectCount, "nPunchCollectCount");
			PunchOpened(nMaxPunchIndex);
		}
	}

	public int GetAttackSpeedLevel() { return nAttackSpeedLevel; }
	/// <summary>
	/// Sets the level without calling AttackSpeedChanged, so the player's attack speed updates only
	/// through other calls.
	/// </summary>
	public void SetAttackSeedLevel(int nLevel) { nAttackSpeedLevel = nLevel; SaveData(nAttackSpeedLevel, "nAttackSpeedLevel"); }
	public long GetSpeedLevelUpCost() { return Row(nAttackSpeedLevel).Attackspeedcost; }
	public float GetAttackSpeed() { return Row(nAttackSpeedLevel).Attackspeed; }
	/// <summary>
	/// At the cap it shows the cap's own row, e.g. level 100 shows row 100.
	/// </summary>
	public float GetNextSpeed() { return Row(Mathf.Min(nAttackSpeedLevel + 1, MAX_SPEED)).Attackspeed; }

	public void SpeedLevelUp()
	{
		if (!PayLevelUp(nAttackSpeedLevel, MAX_SPEED, GetSpeedLevelUpCost()))
			return;
		nAttackSpeedLevel++;
		SaveData(nAttackSpeedLevel, "nAttackSpeedLevel");
		AttackSpeedChanged();
	}

	public int GetCriticalChanceLevel() { return nCriticalChanceLevel; }
	public void SetCriticalChanceLevel(int nLevel) { nCriticalChanceLevel = nLevel; SaveData(nCriticalChanceLevel, "nCriticalChanceLevel"); }
	/// <summary>
	/// The cost is read from the current level's row, so row n holds the price of going from n to
	/// n+1.
	/// </summary>
	public long GetCriticalChanceLevelUPCost() { return Row(nCriticalChanceLevel).Criticalchancecost; }
	// Fraction 0..1 from the level.
	public float GetCriticalChance() { return Row(nCriticalChanceLevel).Criticalchance; }
	// Percent added to the chance; the level, skin and buddy parts have their own members, so nothing else adds here.
	public float GetCriticalAddChance() { return 0f; }

	/// <summary>
	/// Unlike speed and touch, reports nothing but the gold paid.
	/// </summary>
	public void CriticalChanceLevelUp()
	{
		if (!PayLevelUp(nCriticalChanceLevel, MAX_CRITICAL_CHANCE, GetCriticalChanceLevelUPCost()))
			return;
		nCriticalChanceLevel++;
		SaveData(nCriticalChanceLevel, "nCriticalChanceLevel");
	}

	public int GetCriticalRateLevel() { return nCriticalDamageRateLevel; }
	public void SetCriticalRateLevel(int nLevel) { nCriticalDamageRateLevel = nLevel; SaveData(nCriticalDamageRateLevel, "nCriticalDamageRateLevel"); }
	public long GetCriticalDamageRateCostGold() { return Row(nCriticalDamageRateLevel).Criticaldmgratcost; }
	// Damage multiplier of a critical hit.
	public float GetCriticalDamageRate() { return Row(nCriticalDamageRateLevel).Criticaldmgrat; }

	public void CriticalRateLevelUp()
	{
		if (!PayLevelUp(nCriticalDamageRateLevel, MAX_CRITICAL_RATE, GetCriticalDamageRateCostGold()))
			return;
		nCriticalDamageRateLevel++;
		SaveData(nCriticalDamageRateLevel, "nCriticalDamageRateLevel");
	}

	public int GetBunnoTouchLevel() { return nBunnoTouchLevel; }
	public void SetBunnoTouchLevel(int nLevel) { nBunnoTouchLevel = nLevel; SaveData(nBunnoTouchLevel, "nBunnoTouchLevel"); }
	public long GetBunnoTouchLevelUpCostGold() { return Row(nBunnoTouchLevel).Bunnotouchcost; }
	// Hits that fill the rage gauge.
	public long GetBunnoTouchCount() { return Row(nBunnoTouchLevel).Bunnotouch; }
	/// <summary>
	/// Clamped like GetNextSpeed, so level 10 shows row 10 again.
	/// </summary>
	public long GetNextBunnoCount() { return Row(Mathf.Min(nBunnoTouchLevel + 1, MAX_BUNNO_TOUCH)).Bunnotouch; }

	public void BunnoCountLevelUp()
	{
		if (!PayLevelUp(nBunnoTouchLevel, MAX_BUNNO_TOUCH, GetBunnoTouchLevelUpCostGold()))
			return;
		nBunnoTouchLevel++;
		SaveData(nBunnoTouchLevel, "nBunnoTouchLevel");
		BunnoTouchChanged();
	}

	public int GetBunnoTimeLevel() { return nBunnoTimeSecondLevel; }
	public void SetBunnoTimeLevel(int nLevel) { nBunnoTimeSecondLevel = nLevel; SaveData(nBunnoTimeSecondLevel, "nBunnoTimeSecondLevel"); }
	public long GetBunnoTimeLevelUpCostGold() { return Row(nBunnoTimeSecondLevel).Bunnotimeseccost; }
	// Seconds of rage mode: the level's time plus the equipped skin's.
	public float GetBunnoTime() { return Row(nBunnoTimeSecondLevel).Bunnotimesec + fAddBunnoTime; }

	/// <summary>
	/// Raises the level only; BunnoBtn reads the new time through GetBunnoTime at the next rage.
	/// </summary>
	public void BunnoTimeLevelUp()
	{
		if (!PayLevelUp(nBunnoTimeSecondLevel, MAX_BUNNO_TIME, GetBunnoTimeLevelUpCostGold()))
			return;
		nBunnoTimeSecondLevel++;
		SaveData(nBunnoTimeSecondLevel, "nBunnoTimeSecondLevel");
	}

	// ---- Stage: row = chapter of the stage sheet ----
	public int GetCurrentChapter() { return nChapter; }
	/// <summary>
	/// The chapter is used directly as the stage sheet row for enemy HP, name and gold; nStage
	/// plays no part there.
	/// </summary>
	public void SetCurrentChapter(int nValue) { nChapter = nValue; SaveData(nChapter, "nChapter"); }
	public int GetCurrentStage() { return nStage; }
	public void SetCurrentStage(int nValue) { nStage = nValue; SaveData(nStage, "nStage"); }

	public long GetEnemyHp() { return stageSheet.dataArray[nChapter].Enemynormalhp; }
	public long GetBossHp() { return stageSheet.dataArray[nChapter].Enemybosshp; }
	public string GetEnemyNameEng() { return stageSheet.dataArray[nChapter].Enemynormal; }
	public float GetBossTimer() { return BOSS_TIME; }

	// Gold of one enemy: doubled while the drop potion runs, plus the skin's and buddy's gold rates (percent).
	public long GetEnemyGold(bool bDrop)
	{
		// E.g. gold 100 with bDrop gives 200; rates 10 and 5 add 200*15/100 = 30, so 230;
		// fractions are dropped by the cast.
		long lValue = stageSheet.dataArray[nChapter].Enemynormalgold * (bDrop ? 2 : 1);
		return lValue + (long)(lValue * (fAddGoldRat + fAddBuddyGoldRat) / 100f);
	}

	// ---- Skins ----
	// Marks the skin owned with all its pieces; bEquip also makes it the current skin.
	public void UpdateCharacterSkinState(int nSkinIndex, bool bEquip)
	{
		// Raises the piece count to the sheet's full count and never lowers it.
		if (dicCharacterSkinPiece[nSkinIndex] < characterSkinSheet.dataArray[nSkinIndex].Piece)
			dicCharacterSkinPiece[nSkinIndex] = characterSkinSheet.dataArray[nSkinIndex].Piece;
		// The collection count and SkinGained happen only the first time a skin is owned.
		if (!arSkin[nSkinIndex])
		{
			arSkin[nSkinIndex] = true;
			nSkinCollectCount++;
			SaveData(arSkin, "arSkin");
			SaveData(nSkinCollectCount, "nSkinCollectCount");
			SkinGained();
		}
		// The pieces are saved on every call, even for a skin already owned.
		SaveData(ConvertDictionryToArray(dicCharacterSkinPiece, characterSkinSheet.dataArray.Length), "arCharacterSkinPiece");
		if (bEquip)
		{
			// Only the index is saved here; the skin's bonus fields are not changed by this
			// method.
			nCurrentCharacterSkinIndex = nSkinIndex;
			SaveData(nCurrentCharacterSkinIndex, "nCurrentCharacterSkinIndex");
		}
	}
}
