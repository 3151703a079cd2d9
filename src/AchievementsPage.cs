/*
 * Drives a twelve-row achievements panel in which each row, found by position under ParentGrid,
 * has a title, a description, a claim button and a progress slider. Row 0 is a daily claim, and
 * rows 1 to 3 fill from play-time timers that Update advances. Rows 4 to 11 compare a DataManager
 * counter against a ten-step target table, with a saved step index choosing the current target.
 * Init waits for DataManager to be ready, wires up the rows, refreshes them all and then reruns
 * UpdateTime once a second. Claim handlers add jewels, advance the row, redraw it and save through
 * DataManager, while UpdateMark shows ExclamationMark whenever any row is claimable.
 */
using UnityEngine;

/// <summary>
/// The claim handlers, UpdateTime and the Update...Count methods all read arSlider and arBtn, which
/// stay null until Init fills them, so none of them may run before Init has passed its wait loops.
/// </summary>
public class AchievementsPage : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to whichever instance woke last; nothing in this class clears it.
	/// </summary>
	public static AchievementsPage instance;

	public GameObject AchievementsPanel;

	/// <summary>
	/// Shown by UpdateMark while at least one row is claimable.
	/// </summary>
	public GameObject ExclamationMark;

	public UILabel AchievementsPageLabel;

	/// <summary>
	/// Needs at least twelve children, one per row, each laid out as child 0 title label, child 1
	/// description label, child 2 claim button with a label beneath it, and child 3 slider with a
	/// label beneath it; Init and the refresh methods look these up by index.
	/// </summary>
	public GameObject ParentGrid;

	/// <summary>
	/// Description label of each row, cached from child 1 of each grid row in Init.
	/// </summary>
	private UILabel[] arAchivContent;

	/// <summary>
	/// Slider and claim button of each row, cached in Init from children 3 and 2 respectively.
	/// </summary>
	private UISlider[] arSlider;

	private UIButton[] arBtn;

	/// <summary>
	/// Each of these eight tables holds ten ascending targets for one counter row and is filled in
	/// Init; the row's saved step index picks the current target, and an index of 10 or more marks
	/// the row as finished.
	/// </summary>
	[HideInInspector]
	public int[] arPunchLevel;

	[HideInInspector]
	public int[] arBunnoUse;

	[HideInInspector]
	public int[] arEnemyKill;

	[HideInInspector]
	public int[] arBossModKill;

	[HideInInspector]
	public int[] arBossModechallenge;

	[HideInInspector]
	public int[] arPunchCollect;

	[HideInInspector]
	public int[] arSkinCollect;

	[HideInInspector]
	public int[] arPotionUse;

	/// <summary>
	/// Seconds counted by Update since Init reset it, minus 1200 for each claim of row 1; fTime60
	/// and fTime120 work the same way with 3600 and 7200 for rows 2 and 3.
	/// </summary>
	private float fTime20;

	private float fTime60;

	private float fTime120;

	/// <summary>
	/// Claimable flag per row, with the index matching the grid row; written only through
	/// UpdateMark.
	/// </summary>
	private bool[] arCondition = new bool[12];

	/// <summary>
	/// Claims row 0: clears bDaily, adds 50 jewels, greys out the row, copies words[1] into
	/// DayDataString[1] so the row-0 check in Init finds them equal, and saves all three values.
	/// </summary>
	public void OnClickJuwelBtn1()
	{
		UpdateMark(0, false);
		Debug.Log("btn1");
		DataManager.Instance.bDaily = false;
		DataManager.Instance.nJewel += 50;
		// bDaily was set to false two lines above, so this condition is false here and the else
		// branch always runs, leaving row 0 at 0 / 1 with a grey, disabled button.
		if (DataManager.Instance.DayDataString != DataManager.Instance.words && DataManager.Instance.bDaily)
		{
			arSlider[0].value = 1f;
			arSlider[0].GetComponentInChildren<UILabel>().text = "1 / 1";
			arBtn[0].defaultColor = Color.white;
			arBtn[0].enabled = true;
		}
		else
		{
			arSlider[0].value = 0f;
			arSlider[0].GetComponentInChildren<UILabel>().text = "0 / 1";
			arBtn[0].defaultColor = Color.gray;
			arBtn[0].enabled = false;
		}
		// Init compares index 1, so until words[1] differs from the saved DayDataString[1] again,
		// row 0 stays unclaimable at startup.
		DataManager.Instance.DayDataString[1] = DataManager.Instance.words[1];
		// Saving bDaily as false keeps the row unclaimable after a restart until bDaily is true
		// again.
		DataManager.Instance.SaveData(DataManager.Instance.bDaily, "bDaily");
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.DayDataString, "DayDataString");
		StageManager.Instance.UpdateJuwelLabel();
	}

	/// <summary>
	/// Claims one 20-minute block of row 1: subtracts 1200 seconds, redraws row 1 the same way
	/// UpdateTime does and adds 1 jewel. Time beyond 1200 carries over: for example, fTime20 of
	/// 2700 becomes 1500, which is still above 1200, so the row stays claimable and shows 25 / 20.
	/// </summary>
	public void OnClickJuwelBtn2()
	{
		fTime20 -= 1200f;
		if (fTime20 > 1200f)
		{
			arSlider[1].value = 1f;
			arSlider[1].GetComponentInChildren<UILabel>().text = (int)(fTime20 / 60f) + " / 20";
			arBtn[1].defaultColor = Color.white;
			arBtn[1].enabled = true;
		}
		else
		{
			arSlider[1].value = fTime20 / 1200f;
			arSlider[1].GetComponentInChildren<UILabel>().text = (int)(fTime20 / 60f) + " / 20";
			arBtn[1].defaultColor = Color.gray;
			arBtn[1].enabled = false;
		}
		// The row is redrawn here without calling UpdateMark; the exclamation mark catches up at
		// the next once-a-second UpdateTime.
		DataManager.Instance.nJewel++;
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		StageManager.Instance.UpdateJuwelLabel();
	}

	/// <summary>
	/// Same as OnClickJuwelBtn2 for the 60-minute row 2, adding 2 jewels; for example, 4000 seconds
	/// leaves 400, giving a slider of about 0.111 and a label of 6 / 60.
	/// </summary>
	public void OnClickJuwelBtn3()
	{
		fTime60 -= 3600f;
		if (fTime60 > 3600f)
		{
			arSlider[2].value = 1f;
			arSlider[2].GetComponentInChildren<UILabel>().text = (int)(fTime60 / 60f) + " / 60";
			arBtn[2].defaultColor = Color.white;
			arBtn[2].enabled = true;
		}
		else
		{
			arSlider[2].value = fTime60 / 3600f;
			arSlider[2].GetComponentInChildren<UILabel>().text = (int)(fTime60 / 60f) + " / 60";
			arBtn[2].defaultColor = Color.gray;
			arBtn[2].enabled = false;
		}
		DataManager.Instance.nJewel += 2;
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		StageManager.Instance.UpdateJuwelLabel();
	}

	/// <summary>
	/// Same as OnClickJuwelBtn2 for the 120-minute row 3, adding 5 jewels; for example, 7500
	/// seconds leaves 300, giving a label of 5 / 120 and a slider of about 0.042.
	/// </summary>
	public void OnClickJuwelBtn4()
	{
		fTime120 -= 7200f;
		if (fTime120 > 7200f)
		{
			arSlider[3].value = 1f;
			arSlider[3].GetComponentInChildren<UILabel>().text = (int)(fTime120 / 60f) + " / 120";
			arBtn[3].defaultColor = Color.white;
			arBtn[3].enabled = true;
		}
		else
		{
			arSlider[3].value = fTime120 / 7200f;
			arSlider[3].GetComponentInChildren<UILabel>().text = (int)(fTime120 / 60f) + " / 120";
			arBtn[3].defaultColor = Color.gray;
			arBtn[3].enabled = false;
		}
		DataManager.Instance.nJewel += 5;
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		StageManager.Instance.UpdateJuwelLabel();
	}

	/// <summary>
	/// Claims the current step of row 4: advances the step index, adds 3 jewels and redraws the row
	/// before saving, so the slider is measured against the next target right away. Claiming step 9
	/// makes the index 10, which switches the row to its finished state.
	/// </summary>
	public void OnClickJuwelBtn5()
	{
		DataManager.Instance.nPunchLevelCountIndex++;
		DataManager.Instance.nJewel += 3;
		StageManager.Instance.UpdateJuwelLabel();
		UpdatePunchLevelCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nPunchLevelCountIndex, "nPunchLevelCountIndex");
	}

	/// <summary>
	/// Same claim pattern for row 5, using nBunnoCountIndex and 3 jewels; both changes are made
	/// before the redraw, so their order does not matter.
	/// </summary>
	public void OnClickJuwelBtn6()
	{
		DataManager.Instance.nJewel += 3;
		DataManager.Instance.nBunnoCountIndex++;
		StageManager.Instance.UpdateJuwelLabel();
		UpdateBunnoUseCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nBunnoCountIndex, "nBunnoCountIndex");
	}

	/// <summary>
	/// Row 6 claim, advancing nEnemyKillCountIndex and adding 3 jewels.
	/// </summary>
	public void OnClickJuwelBtn7()
	{
		DataManager.Instance.nJewel += 3;
		DataManager.Instance.nEnemyKillCountIndex++;
		StageManager.Instance.UpdateJuwelLabel();
		UpdateEnemyKillCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nEnemyKillCountIndex, "nEnemyKillCountIndex");
	}

	/// <summary>
	/// Row 7 claim, advancing nBossModeKillCountIndex and adding 3 jewels.
	/// </summary>
	public void OnClickJuwelBtn8()
	{
		DataManager.Instance.nJewel += 3;
		DataManager.Instance.nBossModeKillCountIndex++;
		StageManager.Instance.UpdateJuwelLabel();
		UpdateBossModeKillCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nBossModeKillCountIndex, "nBossModeKillCountIndex");
	}

	/// <summary>
	/// Row 8 claim, advancing nBossModeChallengeCountIndex and adding 3 jewels.
	/// </summary>
	public void OnClickJuwelBtn9()
	{
		DataManager.Instance.nJewel += 3;
		DataManager.Instance.nBossModeChallengeCountIndex++;
		StageManager.Instance.UpdateJuwelLabel();
		UpdateBossModeBossChallangeCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nBossModeChallengeCountIndex, "nBossModeChallengeCountIndex");
	}

	/// <summary>
	/// Row 9 claim, advancing nPunchCollectCountIndex and adding 10 jewels.
	/// </summary>
	public void OnClickJuwelBtn10()
	{
		DataManager.Instance.nPunchCollectCountIndex++;
		DataManager.Instance.nJewel += 10;
		StageManager.Instance.UpdateJuwelLabel();
		UpdatePunchIllustratedBookCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nPunchCollectCountIndex, "nPunchCollectCountIndex");
	}

	/// <summary>
	/// Row 10 claim, advancing nSkinCollectCountIndex and adding 10 jewels.
	/// </summary>
	public void OnClickJuwelBtn11()
	{
		DataManager.Instance.nJewel += 10;
		DataManager.Instance.nSkinCollectCountIndex++;
		StageManager.Instance.UpdateJuwelLabel();
		UpdateSkinIllustratedBookCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nSkinCollectCountIndex, "nSkinCollectCountIndex");
	}

	/// <summary>
	/// Row 11 claim, advancing nPotionUseCountIndex and adding 10 jewels.
	/// </summary>
	public void OnClickJuwelBtn12()
	{
		DataManager.Instance.nPotionUseCountIndex++;
		DataManager.Instance.nJewel += 10;
		StageManager.Instance.UpdateJuwelLabel();
		UpdateUsePotionCount();
		DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
		DataManager.Instance.SaveData(DataManager.Instance.nPotionUseCountIndex, "nPotionUseCountIndex");
	}

	/// <summary>
	/// Publishes the instance and starts Init; the rows are not usable until Init finishes its wait
	/// loops, which may take several frames.
	/// </summary>
	public void Awake()
	{
		instance = this;
		StartCoroutine(Init());
	}

	public void OnClickAchievementsPageBtn()
	{
		AchievementsPanel.SetActive(true);
	}

	/// <summary>
	/// Shows an interstitial ad through AdMobManager before hiding the panel, so
	/// AdMobManager.instance must already exist when this button is pressed.
	/// </summary>
	public void OnClickCloseAchivementsBtn()
	{
		AdMobManager.instance.ShowInterstitialAd();
		AchievementsPanel.SetActive(false);
	}

	/// <summary>
	/// Once DataManager exists and reports bReady, this resets the timers, builds the target tables
	/// and fills in localized titles, descriptions and reward labels. It then caches each row's
	/// slider and button, sets up row 0, refreshes every other row and starts the once-a-second
	/// UpdateTime.
	/// </summary>
	private System.Collections.IEnumerator Init()
	{
		// Unity's bool conversion treats a missing or destroyed DataManager as false, so this
		// polls once per frame until one exists.
		while (!DataManager.Instance)
		{
			yield return new WaitForEndOfFrame();
		}
		while (!DataManager.Instance.bReady)
		{
			yield return new WaitForEndOfFrame();
		}
		// The timers restart from zero on each Init, so rows 1 to 3 measure only play time from
		// this point on; any time Update added while the loops above waited is thrown away here.
		fTime20 = 0f;
		fTime120 = 0f;
		fTime60 = 0f;
		AchievementsPageLabel.text = DataManager.Instance.GetLanguage(180);
		arAchivContent = new UILabel[12];
		arSlider = new UISlider[12];
		arBtn = new UIButton[12];
		arPunchLevel = new int[10] { 5, 10, 20, 50, 70, 100, 200, 300, 400, 500 };
		arBunnoUse = new int[10] { 100, 300, 500, 1000, 3000, 5000, 10000, 30000, 50000, 100000 };
		arEnemyKill = new int[10] { 100, 300, 500, 1000, 3000, 5000, 10000, 30000, 50000, 100000 };
		arBossModKill = new int[10] { 30, 50, 70, 100, 300, 500, 700, 1000, 2000, 5000 };
		arBossModechallenge = new int[10] { 10, 20, 30, 40, 50, 100, 200, 300, 400, 500 };
		arPunchCollect = new int[10] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
		arSkinCollect = new int[10] { 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 };
		arPotionUse = new int[10] { 10, 30, 50, 70, 100, 300, 500, 700, 1000, 2000 };
		// Titles for the twelve rows come from consecutive language entries 181 to 192, in grid
		// order.
		ParentGrid.transform.GetChild(0).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(181);
		ParentGrid.transform.GetChild(1).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(182);
		ParentGrid.transform.GetChild(2).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(183);
		ParentGrid.transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(184);
		ParentGrid.transform.GetChild(4).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(185);
		ParentGrid.transform.GetChild(5).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(186);
		ParentGrid.transform.GetChild(6).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(187);
		ParentGrid.transform.GetChild(7).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(188);
		ParentGrid.transform.GetChild(8).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(189);
		ParentGrid.transform.GetChild(9).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(190);
		ParentGrid.transform.GetChild(10).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(191);
		ParentGrid.transform.GetChild(11).transform.GetChild(0).GetComponent<UILabel>()
			.text = DataManager.Instance.GetLanguage(192);
		// Caches each row's description label; the grid must already have twelve children at this
		// point.
		for (int j = 0; j < 12; j++)
		{
			arAchivContent[j] = ParentGrid.transform.GetChild(j).transform.GetChild(1).GetComponent<UILabel>();
		}
		arAchivContent[0].text = DataManager.Instance.GetLanguage(203);
		arAchivContent[1].text = DataManager.Instance.GetLanguage(204);
		arAchivContent[2].text = DataManager.Instance.GetLanguage(205);
		arAchivContent[3].text = DataManager.Instance.GetLanguage(206);
		// For rows 4 to 11 this first text is provisional: the Update...Count calls below
		// overwrite it with the current target whenever the step index is below 10.
		if (DataManager.Instance.nPunchLevelCountIndex > 10)
		{
			arAchivContent[4].text = arPunchLevel[DataManager.Instance.nPunchLevelCountIndex] + DataManager.Instance.GetLanguage(207);
		}
		else
		{
			arAchivContent[4].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(207);
		}
		if (DataManager.Instance.nBunnoCountIndex > 10)
		{
			arAchivContent[5].text = arBunnoUse[DataManager.Instance.nBunnoCountIndex] + DataManager.Instance.GetLanguage(208);
		}
		else
		{
			arAchivContent[5].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(208);
		}
		if (DataManager.Instance.nEnemyKillCountIndex > 10)
		{
			arAchivContent[6].text = arEnemyKill[DataManager.Instance.nEnemyKillCountIndex] + DataManager.Instance.GetLanguage(209);
		}
		else
		{
			arAchivContent[6].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(209);
		}
		if (DataManager.Instance.nBossModeKillCountIndex > 10)
		{
			arAchivContent[7].text = arBossModKill[DataManager.Instance.nBossModeKillCountIndex] + DataManager.Instance.GetLanguage(209);
		}
		else
		{
			arAchivContent[7].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(209);
		}
		if (DataManager.Instance.nBossModeChallengeCountIndex > 10)
		{
			arAchivContent[8].text = arBossModechallenge[DataManager.Instance.nBossModeChallengeCountIndex] + DataManager.Instance.GetLanguage(210);
		}
		else
		{
			arAchivContent[8].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(210);
		}
		if (DataManager.Instance.nPunchCollectCountIndex > 10)
		{
			arAchivContent[9].text = arPunchCollect[DataManager.Instance.nPunchCollectCountIndex] + DataManager.Instance.GetLanguage(211);
		}
		else
		{
			arAchivContent[9].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(211);
		}
		if (DataManager.Instance.nSkinCollectCountIndex > 10)
		{
			arAchivContent[10].text = arSkinCollect[DataManager.Instance.nSkinCollectCountIndex] + DataManager.Instance.GetLanguage(211);
		}
		else
		{
			arAchivContent[10].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(211);
		}
		if (DataManager.Instance.nPotionUseCountIndex > 10)
		{
			arAchivContent[11].text = arPotionUse[DataManager.Instance.nPotionUseCountIndex] + DataManager.Instance.GetLanguage(212);
		}
		else
		{
			arAchivContent[11].text = DataManager.Instance.GetLanguage(259) + DataManager.Instance.GetLanguage(212);
		}
		// The amount written into each reward label (50, 1, 2, 5, then 3 five times and 10 three
		// times) matches the jewels added by the corresponding OnClickJuwelBtn handler, so a
		// change to one must also be made in the other.
		ParentGrid.transform.GetChild(0).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 50\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(1).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 1\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(2).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 2\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(3).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 5\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(4).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 3\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(5).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 3\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(6).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 3\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(7).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 3\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(8).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 3\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(9).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 10\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(10).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 10\r\n" + DataManager.Instance.GetLanguage(202));
		ParentGrid.transform.GetChild(11).transform.GetChild(2).GetComponentInChildren<UILabel>()
			.text = string.Format(DataManager.Instance.GetLanguage(193) + " 10\r\n" + DataManager.Instance.GetLanguage(202));
		// Every refresh call below reads these two arrays, so this loop has to run before them;
		// each button is also given green as its disabled color.
		for (int i = 0; i < 12; i++)
		{
			arSlider[i] = ParentGrid.transform.GetChild(i).transform.GetChild(3).GetComponent<UISlider>();
			arBtn[i] = ParentGrid.transform.GetChild(i).transform.GetChild(2).GetComponent<UIButton>();
			arBtn[i].disabledColor = Color.green;
		}
		// Row 0 is claimable only when the saved DayDataString[1] differs from words[1] and bDaily
		// is true; a claim through OnClickJuwelBtn1 makes them equal and clears bDaily.
		if (DataManager.Instance.DayDataString[1] != DataManager.Instance.words[1] && DataManager.Instance.bDaily)
		{
			arSlider[0].value = 1f;
			arSlider[0].GetComponentInChildren<UILabel>().text = "1 / 1";
			arBtn[0].defaultColor = Color.white;
			arBtn[0].enabled = true;
			UpdateMark(0, true);
		}
		else
		{
			arSlider[0].value = 0f;
			arSlider[0].GetComponentInChildren<UILabel>().text = "0 / 1";
			arBtn[0].defaultColor = Color.gray;
			arBtn[0].enabled = false;
			UpdateMark(0, false);
		}
		// Refreshes every row once so the sliders and the exclamation mark are correct when the
		// panel first opens; after this, rows 4 to 11 change only when one of their Update methods
		// is called, such as by a claim handler.
		UpdateTime();
		UpdatePunchLevelCount();
		UpdateBossModeBossChallangeCount();
		UpdateBossModeKillCount();
		UpdateBunnoUseCount();
		UpdateEnemyKillCount();
		UpdatePunchIllustratedBookCount();
		UpdateSkinIllustratedBookCount();
		UpdateUsePotionCount();
		// UpdateTime is invoked by name, so renaming that method without changing this string
		// stops rows 1 to 3 from refreshing.
		InvokeRepeating("UpdateTime", 1f, 1f);
		yield return null;
	}

	/// <summary>
	/// Redraws rows 1 to 3 from the three timers: the label shows whole minutes against the row's
	/// target, the slider shows the elapsed fraction, and the row becomes claimable only once its
	/// timer is strictly above the target. For example, fTime20 of 900 gives a slider of 0.75 and a
	/// label of 15 / 20 with the button disabled.
	/// </summary>
	public void UpdateTime()
	{
		if (fTime20 > 1200f)
		{
			arSlider[1].value = 1f;
			// Above the target the minutes keep counting, so a label such as 27 / 20 means seven
			// minutes will carry over after the next claim.
			arSlider[1].GetComponentInChildren<UILabel>().text = (int)(fTime20 / 60f) + " / 20";
			arBtn[1].defaultColor = Color.white;
			arBtn[1].enabled = true;
			UpdateMark(1, true);
		}
		else
		{
			arSlider[1].value = fTime20 / 1200f;
			arSlider[1].GetComponentInChildren<UILabel>().text = (int)(fTime20 / 60f) + " / 20";
			arBtn[1].defaultColor = Color.gray;
			arBtn[1].enabled = false;
			UpdateMark(1, false);
		}
		if (fTime60 > 3600f)
		{
			arSlider[2].value = 1f;
			arSlider[2].GetComponentInChildren<UILabel>().text = (int)(fTime60 / 60f) + " / 60";
			arBtn[2].defaultColor = Color.white;
			arBtn[2].enabled = true;
			UpdateMark(2, true);
		}
		else
		{
			arSlider[2].value = fTime60 / 3600f;
			arSlider[2].GetComponentInChildren<UILabel>().text = (int)(fTime60 / 60f) + " / 60";
			arBtn[2].defaultColor = Color.gray;
			arBtn[2].enabled = false;
			UpdateMark(2, false);
		}
		if (fTime120 > 7200f)
		{
			arSlider[3].value = 1f;
			arSlider[3].GetComponentInChildren<UILabel>().text = (int)(fTime120 / 60f) + " / 120";
			arBtn[3].defaultColor = Color.white;
			arBtn[3].enabled = true;
			UpdateMark(3, true);
		}
		else
		{
			arSlider[3].value = fTime120 / 7200f;
			arSlider[3].GetComponentInChildren<UILabel>().text = (int)(fTime120 / 60f) + " / 120";
			arBtn[3].defaultColor = Color.gray;
			arBtn[3].enabled = false;
			UpdateMark(3, false);
		}
	}

	/// <summary>
	/// Refreshes row 4 from nMaxPunchLevel against the target chosen by nPunchLevelCountIndex. At
	/// index 2 the target is 20, so a level of 15 gives a slider of 0.75, a label of 15 / 20 and a
	/// disabled button, while 20 or more makes the row claimable.
	/// </summary>
	public void UpdatePunchLevelCount()
	{
		// An index of 10 or more means all ten steps are claimed: both labels show language entry
		// 259, the button stays disabled, and the early return keeps the code below from reading
		// past the end of the ten-entry table.
		if (DataManager.Instance.nPunchLevelCountIndex >= 10)
		{
			arBtn[4].enabled = false;
			arBtn[4].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(4).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[4].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(4, false);
			return;
		}
		// Casting both sides to float avoids integer division, which would give 0 for every level
		// below the target.
		arSlider[4].value = (float)DataManager.Instance.nMaxPunchLevel / (float)arPunchLevel[DataManager.Instance.nPunchLevelCountIndex];
		arSlider[4].GetComponentInChildren<UILabel>().text = DataManager.Instance.nMaxPunchLevel + " / " + arPunchLevel[DataManager.Instance.nPunchLevelCountIndex];
		// A ratio of at least 1 makes the row claimable, so a count above the target qualifies as
		// well.
		if (arSlider[4].value >= 1f)
		{
			arBtn[4].defaultColor = Color.white;
			arBtn[4].enabled = true;
			UpdateMark(4, true);
		}
		else
		{
			arBtn[4].defaultColor = Color.gray;
			arBtn[4].enabled = false;
			UpdateMark(4, false);
		}
		// The description is rewritten to the current target on each refresh, replacing the
		// provisional text set in Init.
		arAchivContent[4].text = arPunchLevel[DataManager.Instance.nPunchLevelCountIndex] + DataManager.Instance.GetLanguage(207);
	}

	/// <summary>
	/// Same scheme as UpdatePunchLevelCount for row 5, comparing nBunnoUseCount with arBunnoUse; at
	/// index 3 the target is 1000, so a count of 250 shows 250 / 1000 and a slider of 0.25.
	/// </summary>
	public void UpdateBunnoUseCount()
	{
		if (DataManager.Instance.nBunnoCountIndex >= 10)
		{
			arBtn[5].enabled = false;
			arBtn[5].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(5).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[5].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(5, false);
			return;
		}
		arSlider[5].value = (float)DataManager.Instance.nBunnoUseCount / (float)arBunnoUse[DataManager.Instance.nBunnoCountIndex];
		arSlider[5].GetComponentInChildren<UILabel>().text = DataManager.Instance.nBunnoUseCount + " / " + arBunnoUse[DataManager.Instance.nBunnoCountIndex];
		if (arSlider[5].value >= 1f)
		{
			arBtn[5].enabled = true;
			arBtn[5].defaultColor = Color.white;
			UpdateMark(5, true);
		}
		else
		{
			arBtn[5].enabled = false;
			arBtn[5].defaultColor = Color.gray;
			UpdateMark(5, false);
		}
		arAchivContent[5].text = arBunnoUse[DataManager.Instance.nBunnoCountIndex] + DataManager.Instance.GetLanguage(208);
	}

	/// <summary>
	/// Row 6 version, comparing nEnemyKillCount with arEnemyKill; at index 1 the target is 300, so
	/// a count of 250 reads 250 / 300 with a slider of about 0.83.
	/// </summary>
	public void UpdateEnemyKillCount()
	{
		if (DataManager.Instance.nEnemyKillCountIndex >= 10)
		{
			arBtn[6].enabled = false;
			arBtn[6].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(6).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[6].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(6, false);
			return;
		}
		arSlider[6].value = (float)DataManager.Instance.nEnemyKillCount / (float)arEnemyKill[DataManager.Instance.nEnemyKillCountIndex];
		arSlider[6].GetComponentInChildren<UILabel>().text = DataManager.Instance.nEnemyKillCount + " / " + arEnemyKill[DataManager.Instance.nEnemyKillCountIndex];
		if (arSlider[6].value >= 1f)
		{
			arBtn[6].enabled = true;
			arBtn[6].defaultColor = Color.white;
			UpdateMark(6, true);
		}
		else
		{
			arBtn[6].defaultColor = Color.gray;
			arBtn[6].enabled = false;
			UpdateMark(6, false);
		}
		arAchivContent[6].text = arEnemyKill[DataManager.Instance.nEnemyKillCountIndex] + DataManager.Instance.GetLanguage(209);
	}

	/// <summary>
	/// Row 7 version, using nBossModKillCount and arBossModKill; at index 0 the target is 30, so a
	/// count of 45 gives a ratio of 1.5 and enables the claim.
	/// </summary>
	public void UpdateBossModeKillCount()
	{
		if (DataManager.Instance.nBossModeKillCountIndex >= 10)
		{
			arBtn[7].enabled = false;
			arBtn[7].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(7).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[7].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(7, false);
			return;
		}
		arSlider[7].value = (float)DataManager.Instance.nBossModKillCount / (float)arBossModKill[DataManager.Instance.nBossModeKillCountIndex];
		arSlider[7].GetComponentInChildren<UILabel>().text = DataManager.Instance.nBossModKillCount + " / " + arBossModKill[DataManager.Instance.nBossModeKillCountIndex];
		if (arSlider[7].value >= 1f)
		{
			arBtn[7].enabled = true;
			arBtn[7].defaultColor = Color.white;
			UpdateMark(7, true);
		}
		else
		{
			arBtn[7].enabled = false;
			arBtn[7].defaultColor = Color.gray;
			UpdateMark(7, false);
		}
		arAchivContent[7].text = arBossModKill[DataManager.Instance.nBossModeKillCountIndex] + DataManager.Instance.GetLanguage(209);
	}

	/// <summary>
	/// Row 8 version, using nBossModechallengeCount and arBossModechallenge; at index 5 the target
	/// is 100.
	/// </summary>
	public void UpdateBossModeBossChallangeCount()
	{
		if (DataManager.Instance.nBossModeChallengeCountIndex >= 10)
		{
			arBtn[8].enabled = false;
			arBtn[8].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(8).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[8].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(8, false);
			return;
		}
		arSlider[8].value = (float)DataManager.Instance.nBossModechallengeCount / (float)arBossModechallenge[DataManager.Instance.nBossModeChallengeCountIndex];
		arSlider[8].GetComponentInChildren<UILabel>().text = DataManager.Instance.nBossModechallengeCount + " / " + arBossModechallenge[DataManager.Instance.nBossModeChallengeCountIndex];
		if (arSlider[8].value >= 1f)
		{
			arBtn[8].enabled = true;
			arBtn[8].defaultColor = Color.white;
			UpdateMark(8, true);
		}
		else
		{
			arBtn[8].enabled = false;
			arBtn[8].defaultColor = Color.gray;
			UpdateMark(8, false);
		}
		arAchivContent[8].text = arBossModechallenge[DataManager.Instance.nBossModeChallengeCountIndex] + DataManager.Instance.GetLanguage(210);
	}

	/// <summary>
	/// Row 9 version, using nPunchCollectCount and arPunchCollect, whose targets rise by 10 per
	/// step from 10 to 100.
	/// </summary>
	public void UpdatePunchIllustratedBookCount()
	{
		if (DataManager.Instance.nPunchCollectCountIndex >= 10)
		{
			arBtn[9].enabled = false;
			arBtn[9].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(9).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[9].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(9, false);
			return;
		}
		arSlider[9].value = (float)DataManager.Instance.nPunchCollectCount / (float)arPunchCollect[DataManager.Instance.nPunchCollectCountIndex];
		arSlider[9].GetComponentInChildren<UILabel>().text = DataManager.Instance.nPunchCollectCount + " / " + arPunchCollect[DataManager.Instance.nPunchCollectCountIndex];
		if (arSlider[9].value >= 1f)
		{
			arBtn[9].enabled = true;
			arBtn[9].defaultColor = Color.white;
			UpdateMark(9, true);
		}
		else
		{
			arBtn[9].enabled = false;
			arBtn[9].defaultColor = Color.gray;
			UpdateMark(9, false);
		}
		arAchivContent[9].text = arPunchCollect[DataManager.Instance.nPunchCollectCountIndex] + DataManager.Instance.GetLanguage(211);
	}

	/// <summary>
	/// Row 10 version, using nSkinCollectCount and arSkinCollect, whose targets rise by 5 per step
	/// from 5 to 50.
	/// </summary>
	public void UpdateSkinIllustratedBookCount()
	{
		if (DataManager.Instance.nSkinCollectCountIndex >= 10)
		{
			arBtn[10].enabled = false;
			arBtn[10].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(10).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[10].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(10, false);
			return;
		}
		arSlider[10].value = (float)DataManager.Instance.nSkinCollectCount / (float)arSkinCollect[DataManager.Instance.nSkinCollectCountIndex];
		arSlider[10].GetComponentInChildren<UILabel>().text = DataManager.Instance.nSkinCollectCount + " / " + arSkinCollect[DataManager.Instance.nSkinCollectCountIndex];
		if (arSlider[10].value >= 1f)
		{
			arBtn[10].enabled = true;
			arBtn[10].defaultColor = Color.white;
			UpdateMark(10, true);
		}
		else
		{
			arBtn[10].enabled = false;
			arBtn[10].defaultColor = Color.gray;
			UpdateMark(10, false);
		}
		arAchivContent[10].text = arSkinCollect[DataManager.Instance.nSkinCollectCountIndex] + DataManager.Instance.GetLanguage(211);
	}

	/// <summary>
	/// Row 11 version, using nPotionUseCount and arPotionUse; index 9, the last step, has a target
	/// of 2000, and claiming it moves the row to its finished state.
	/// </summary>
	public void UpdateUsePotionCount()
	{
		if (DataManager.Instance.nPotionUseCountIndex >= 10)
		{
			arBtn[11].enabled = false;
			arBtn[11].defaultColor = Color.gray;
			ParentGrid.transform.GetChild(11).transform.GetChild(2).GetComponentInChildren<UILabel>()
				.text = DataManager.Instance.GetLanguage(259);
			arSlider[11].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(259);
			UpdateMark(11, false);
			return;
		}
		arSlider[11].value = (float)DataManager.Instance.nPotionUseCount / (float)arPotionUse[DataManager.Instance.nPotionUseCountIndex];
		arSlider[11].GetComponentInChildren<UILabel>().text = DataManager.Instance.nPotionUseCount + " / " + arPotionUse[DataManager.Instance.nPotionUseCountIndex];
		if (arSlider[11].value >= 1f)
		{
			arBtn[11].enabled = true;
			arBtn[11].defaultColor = Color.white;
			UpdateMark(11, true);
		}
		else
		{
			arBtn[11].enabled = false;
			arBtn[11].defaultColor = Color.gray;
			UpdateMark(11, false);
		}
		arAchivContent[11].text = arPotionUse[DataManager.Instance.nPotionUseCountIndex] + DataManager.Instance.GetLanguage(212);
	}

	/// <summary>
	/// Records one row's claimable flag, then shows ExclamationMark exactly when any of the twelve
	/// flags is true.
	/// </summary>
	public void UpdateMark(int nIndex, bool bCondition)
	{
		arCondition[nIndex] = bCondition;
		// The loop hides the mark on each false entry and stops at the first true one after
		// showing it, so the mark ends up shown if any flag is set and hidden otherwise; for
		// example, with only index 5 set it is hidden at 0 to 4, then shown, and the loop breaks.
		for (int i = 0; i < arCondition.Length; i++)
		{
			if (arCondition[i])
			{
				ExclamationMark.SetActive(true);
				break;
			}
			ExclamationMark.SetActive(false);
		}
	}

	/// <summary>
	/// Advances all three timers by the frame time every frame, including while Init is still
	/// waiting; these private fields are never saved, and Init sets them back to zero.
	/// </summary>
	public void Update()
	{
		fTime20 += Time.deltaTime;
		fTime60 += Time.deltaTime;
		fTime120 += Time.deltaTime;
	}
}
