/*
 * Runs the game's persistent startup and session controller: Awake registers a static instance,
 * resets the daily bonus flags and starts the Loading coroutine. Loading waits for child
 * initialisation and the GDPR consent step, then starts music, login, IAP setup, the local clock,
 * the promotion request and a server chain. That chain checks the ban state, then fetches and
 * confirms one mail, then runs the loop that consumes leftover purchases. Update finishes
 * boss-mode transitions on a tap, once StartMode or EndMode has set the matching flag after a
 * one-second delay. A separate coroutine keeps an upgrade-available marker in step with gold.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Synorio;
using Mad;
using UnityEngine.Purchasing;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake with no duplicate check, so the most recently awakened GameManager wins.
	/// </summary>
	public static GameManager Instance;
	public GameObject title;
	public GameObject ExclamationMark;
	[HideInInspector]
	public bool bExclamationState;
	public GameObject LoadingObj;
	public GameObject snsLinkObj;
	public GameObject PromoObj;
	public GameObject restoreObj;
	public UILabel		PromoLabel;

	public UILabel TitleLabel;
	public UILabel ContentsLabel1;
	public UILabel ContentsLabel2;
	public UILabel ScreenTouchLabel;

	public UILabel currentTime;
	public UILabel second;
	private bool        _iapInitComplete = false;
	
	/// <summary>
	/// Read by hotTimeCheck as seconds and reduced modulo 86400. localCurrentTime waits until this
	/// is non-zero, then advances it by one each second.
	/// </summary>
	public int LOCAL_SECOND;

	/// <summary>
	/// Loading stays in its first wait loop until nInitCount equals this child count captured in
	/// Awake. It needs exactly that many Init calls, because the loop compares with != rather than
	/// &gt;=.
	/// </summary>
	private int			nChildCount;
	private int			nInitCount;
	private bool		bInit;

	/// <summary>
	/// Public, so the consent popup that GDPR instantiates can set it. Loading blocks until it is
	/// true.
	/// </summary>
	public bool			bGDPR;

	// cross promotion variables
	DsCrossPromotion _dsPromotion;
	/// <summary>
	/// Armed by EndMode and StartMode; Update acts on the next mouse press once one of them is set.
	/// </summary>
	bool bBossModeChange;
	bool bBossModeStart;
	int nBossModeIndex;
	/// <summary>
	/// Captured by ReturnMainMode so that EndMode, invoked a second later, can redraw the same
	/// overlay text and colour.
	/// </summary>
	Color endColor;
	string endTitle;
	string endContents1;
	string endContents2;
	string endTouchText;

	/// <summary>
	/// Captured by StartBossModeo for StartMode.
	/// </summary>
	Color startColor;
	string startTitle;
	string startContents1;
	string startContents2;
	string startTouchText;

	private static string url => PunchServer.Url("https://pf.gamestudio.example");
	private const int ivSize = 32;
	public const string serviceName = "punch";
	public const string ralvarenKey = "YOUR_SERVICE_KEY";

	/// <summary>
	/// Shared between ResultGetMailList, which fills them from the first mail, and the confirm
	/// round trip that later reads them.
	/// </summary>
	private string mailMessage = string.Empty;
	private string mailId = string.Empty;
	private DMSimpleJSON.JSONNode mailItem;

	/// <summary>
	/// Id of the purchase whose consume request is in flight. It is cleared only on a successful
	/// result, so runNotYetConsum adds an extra 0.5 s wait while it is set.
	/// </summary>
	private string _runNotYetConsumeId;

	/// <summary>
	/// Captures the child count before Loading starts comparing against it. dayInit clears stale
	/// hot-time flags before localCurrentTime, started later in Loading, can check them. The
	/// service registration comes before any post made later in Loading.
	/// </summary>
	void Awake ( ) {
		ExclamationMark.SetActive(false);
		Instance =  this;
		GameObject.DontDestroyOnLoad(gameObject);

		nChildCount = transform.childCount;	
		StartCoroutine(Loading()); 
		StartCoroutine(ExclamationUpdate());
		bInit = false;

		dayInit();
		ralvarenServiceInit();
	}
	/// <summary>
	/// Restarts the marker loop and clears bInit. bInit becomes true only inside Loading, which
	/// this method does not restart.
	/// </summary>
	public void reStart( ) {
		ExclamationMark.SetActive(false);
		StartCoroutine(ExclamationUpdate());
		bInit = false;
	}
	/// <summary>
	/// Each call counts one ready component toward the nChildCount target in Loading.
	/// </summary>
	public void Init( ) {
		nInitCount++;
	}
	public bool GetInitState ( ) {
		return bInit;
	}

	/// <summary>
	/// Keeps a local clock. It first polls every frame until LOCAL_SECOND is non-zero, then counts
	/// up once per second on its own.
	/// </summary>
	IEnumerator localCurrentTime()
	{
		int timeValue = this.LOCAL_SECOND;

		// While the value is still 0, currentDayTime is 0 and lies before every hot-time window,
		// so these calls only refresh the seconds label.
		while (timeValue == 0)
		{
			timeValue = this.LOCAL_SECOND;
			hotTimeCheck();

			yield return null;
		}

		// The local counter is written back each tick, so a value stored in LOCAL_SECOND from
		// elsewhere after this point is overwritten on the next second.
		while (true)
		{
			yield return new WaitForSeconds(1);
			timeValue++;
			this.LOCAL_SECOND = timeValue;
			currentTime.text = this.LOCAL_SECOND.ToString();

			// Rechecks the windows every 3 minutes. For example, when timeValue reaches 540 then
			// 540 % 180 == 0 and a check runs.
			if(timeValue%180==0)
			{
				hotTimeCheck();
			}
		}
	}

	/// <summary>
	/// Grants 100 jewels once per window per day when the clock lies inside one of three inclusive
	/// windows. Each grant is saved immediately so it survives a restart, and dayInit clears the
	/// flags when the date changes.
	/// </summary>
	void hotTimeCheck()
	{
		// Seconds since midnight on the counter's clock. For example, 100000 % 86400 = 13600,
		// which is still before the first window at 14400 (4:00). The windows are 14400–21600,
		// 37800–45000 (10:30–12:30) and 75600–82800 (21:00–23:00).
		int currentDayTime = this.LOCAL_SECOND%86400;
		int hotTime1Start = 60*60*4;
		int hotTime1End = 60*60*6;

		int hotTime2Start = 60*60*10 + 60*30;
		int hotTime2End = 60*60*12 + 30*60;

		int hotTime3Start = 60*60*21;
		int hotTime3End = 60*60*23;

		
		

		second.text = currentDayTime.ToString();

		int jewelCount = 100;
		
		// The flag test comes first, so once a window has paid out, later checks inside the same
		// window skip it.
		if(!DataManager.Instance.hotTime1 && currentDayTime>=hotTime1Start && currentDayTime<=hotTime1End)
		{
			DataManager.Instance.hotTime1 = true;
			DataManager.Instance.SaveData(DataManager.Instance.hotTime1,"hotTime1");
			DataManager.Instance.AddJewel(jewelCount);
			hotTimePopup.instance.hotTimeJewelCount(jewelCount);
		}

		if(!DataManager.Instance.hotTime2 && currentDayTime>=hotTime2Start && currentDayTime<=hotTime2End)
		{
			DataManager.Instance.hotTime2 = true;
			DataManager.Instance.SaveData(DataManager.Instance.hotTime2,"hotTime2");
			DataManager.Instance.AddJewel(jewelCount);
			hotTimePopup.instance.hotTimeJewelCount(jewelCount);
		}

		if(!DataManager.Instance.hotTime3 && currentDayTime>=hotTime3Start && currentDayTime<=hotTime3End)
		{
			DataManager.Instance.hotTime3 = true;
			DataManager.Instance.SaveData(DataManager.Instance.hotTime3,"hotTime3");
			DataManager.Instance.AddJewel(jewelCount);
			hotTimePopup.instance.hotTimeJewelCount(jewelCount);
		}

	}
					

	// Update is called once per frame
	public void Update () {
		// EndMode sets this flag one second after ReturnMainMode. The tap leaves boss mode, hides
		// the overlay, restarts the chapter and re-enables attacks.
		if( bBossModeChange && Input.GetMouseButtonDown(0) ) {
			bBossModeChange = false;
			EnemyManager.Instance.bBossMode = false;
			Instance.LoadingImageDisable();

			StageManager.Instance.StartChapter(false);
			
			PlayerManager.Instance.SetCharacterAttack(true);
			
			RetryPop.instance.gameObject.SetActive(false);
			DataManager.Instance.BlindSetting(false);
		}

		// StartMode sets this flag. Each case passes paired start and end stage arrays along with
		// a count equal to their length. For example, case 1 sends four pairs, 1→2 through 4→5,
		// with count 4.
		if( bBossModeStart && Input.GetMouseButtonDown(0) ) {
			Instance.LoadingImageDisable();
			
			switch(nBossModeIndex) {
			case 1:
				int[] startStage1 = {1,2,3,4};
				int[] endStage1 = {2,3,4,5};

				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage1, endStage1, 4, false));
				bBossModeStart = false;
				break;
			case 2:
				int[] startStage2 = {5,6,7,8,9};
				int[] endStage2 = {6,7,8,9,10};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage2, endStage2, 5, false));
				bBossModeStart = false;
				break;
			case 3:
				int[] startStage3 = {10,11,12,13,14};
				int[] endStage3 = {11,12,13,14,15};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage3, endStage3, 5, false));
				bBossModeStart = false;
				break;
			case 4:
				int[] startStage4 = {15,16,17,18,19};
				int[] endStage4 = {16,17,18,19,20};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage4, endStage4, 5, false));
				bBossModeStart = false;
				break;
			case 5:
				int[] startStage5 = {20,21,22,23,24};
				int[] endStage5 = {21,22,23,24,25};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage5, endStage5, 5, false));
				bBossModeStart = false;
				break;
			case 6:
				int[] startStage6 = {25,26,27,28,29};
				int[] endStage6 = {26,27,28,29,30};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage6, endStage6, 5, false));
				bBossModeStart = false;
				break;
			case 7:
				int[] startStage7 = {57,58,59,60,61};
				int[] endStage7 = {61,62,63,64,65};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage7, endStage7, 5, false));
				bBossModeStart = false;
				break;
			case 8:
				int[] startStage8 = {62,63,64,65,66};
				int[] endStage8 = {66,67,68,69,70};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage8, endStage8, 5, false));
				bBossModeStart = false;
				break;
			case 9:
				int[] startStage9 = {30,31,32,33,34};
				int[] endStage9 = {31,32,33,34,35};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage9, endStage9, 5, false));
				bBossModeStart = false;
				break;
			case 10:
				int[] startStage10 = {35,36,37,38,39};
				int[] endStage10 = {36,37,38,39,40};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage10, endStage10, 5, false));
				bBossModeStart = false;
				break;
			case 11:
				int[] startStage11 = {40,41,42,43};
				int[] endStage11 = {41,42,44,45};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage11, endStage11, 4, false));
				bBossModeStart = false;
				break;
			case 12:
				int[] startStage12 = {44,45,46};
				int[] endStage12 = {46,47,49};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage12, endStage12, 3, false));
				bBossModeStart = false;
				break;
			case 13:
				int[] startStage13 = {47};
				int[] endStage13 = {51};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage13, endStage13, 1, false));
				bBossModeStart = false;
				break;
			case 14:
				int[] startStage14 = {48,49};
				int[] endStage14 = {52,53};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage14, endStage14, 2, false));
				bBossModeStart = false;
				break;
			case 15:
				int[] startStage15 = {50,51};
				int[] endStage15 = {54,55};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage15, endStage15, 2, false));
				bBossModeStart = false;
				break;
			case 16:
				int[] startStage16 = {52};
				int[] endStage16 = {56};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage16, endStage16, 1, false));
				bBossModeStart = false;
				break;
			case 17:
				int[] startStage17 = {53,54};
				int[] endStage17 = {57,58};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage17, endStage17, 2, false));
				bBossModeStart = false;
				break;
			case 18:
				int[] startStage18 = {55,56};
				int[] endStage18 = {59,60};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage18, endStage18, 2, false));
				bBossModeStart = false;
				break;
			case 19:
				int[] startStage19 = {67,68};
				int[] endStage19 = {71,72};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage19, endStage19, 2, false));
				bBossModeStart = false;
				break;
			case 20:
				int[] startStage20 = {69};
				int[] endStage20 = {73};
				
				StartCoroutine(EnemyManager.Instance.CreateBossMode(startStage20, endStage20, 1, false));
				bBossModeStart = false;
				break;
			// An index outside 1–20 starts nothing and leaves bBossModeStart true, so every later
			// tap only hides the overlay again.
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Does nothing unless boss mode is active. It resets the stage data to the current chapter,
	/// shows the overlay with a red prompt and stops attacks.
	/// </summary>
	public void ReturnMainMode (Color screenColor, string titleText, string contents1String, string contents2String, string ScreenTouchLabelText) {
		if(EnemyManager.Instance.bBossMode) {
			StageManager.Instance.SetStageData(DataManager.Instance.GetCurrentChapter(), 0);
			
			BossBtn.instance.BossBtnDisable();
			endColor = screenColor;
			endTitle = titleText;
			endContents1 = contents1String;
			endContents2 = contents2String;
			endTouchText = ScreenTouchLabelText;
			
			Instance.LoadingImageSetting(screenColor,titleText ,contents1String, contents2String, ScreenTouchLabelText, Color.red);
			Instance.LoadingImageEnable();
			
			PlayerManager.Instance.SetCharacterAttack(false);
			
			// The delayed EndMode arms the tap flag, so a tap during the first second after this
			// call cannot end the mode yet.
			Invoke("EndMode", 1.0f);
		}
	}
	/// <summary>
	/// Shows the overlay with language entry 73 as its prompt, clears enemies and stops attacks. It
	/// then stores the index and text that StartMode and Update need.
	/// </summary>
	public void StartBossModeo(Color screenColor, string titleText, string contents1String, string contents2String, string ScreenTouchLabelText, int nBossModeIndex) {

		BossModePage.instance.DisActive();
		Instance.LoadingImageSetting(screenColor,titleText ,contents1String, contents2String, DataManager.Instance.GetLanguage(73), Color.red);
		Instance.LoadingImageEnable();
		EnemyManager.Instance.EnemyDelete();
		PlayerManager.Instance.SetCharacterAttack(false);

		this.nBossModeIndex = nBossModeIndex;
		startColor = screenColor;
		startTitle = titleText;
		startContents1 = contents1String;
		startContents2 = contents2String;
		startTouchText = ScreenTouchLabelText;

		Invoke("StartMode", 1f);
	}
	/// <summary>
	/// Swaps the prompt to language entry 74 in blue and arms the tap that Update uses to start the
	/// selected boss sequence.
	/// </summary>
	public void StartMode () {
		bBossModeStart = true;
		Instance.LoadingImageSetting(startColor,startTitle ,startContents1, startContents2, DataManager.Instance.GetLanguage(74), Color.blue);
	}
	/// <summary>
	/// Ends the boss mode in EnemyManager before arming the tap that returns to the chapter.
	/// </summary>
	public void EndMode () {
		EnemyManager.Instance.EndMode();
		bBossModeChange = true;	
		
		Instance.LoadingImageSetting(endColor,endTitle ,endContents1, endContents2, DataManager.Instance.GetLanguage(74), Color.blue);
	}

	
	public void LoadingImageSetting (Color screenColor, string titleText, string contents1String, string contents2String, string ScreenTouchLabelText, Color screenTouchColor) {
		LoadingObj.GetComponent<UISprite>().color = screenColor;
		TitleLabel.text = titleText;
		ContentsLabel1.text = contents1String;
		ContentsLabel2.text = contents2String;
		ScreenTouchLabel.text = ScreenTouchLabelText;

		Debug.Log("text color change");
		Debug.Log("text color change");
		Debug.Log("text color change");
		ScreenTouchLabel.color = screenTouchColor;
	}
	
	public void LoadingImageEnable () {
		LoadingObj.SetActive(true);
	}
	
	public void LoadingImageDisable () {
		LoadingObj.SetActive(false);
	}


	private void initIgaworks() {
		DsIgaworks.instance.userName = SystemInfo.deviceUniqueIdentifier;
		DsIgaworks.instance.initIgaworks();
	}
	
	private void showIgaworksNotiPopup(DsIgaworks.NotiPopupCloseDelegte notiPopupCloseDelegte) {
		DsIgaworks.instance.showNotiPopup("notice", notiPopupCloseDelegte);
	}
	
	private void igaworkPopup(bool success) {
		Debug.Log("iosLog! igaworkPopup success" + success);
	}


	/// <summary>
	/// Every 0.1 s, the marker is shown when at least one of six upgrades is below its cap and its
	/// cost is no more than current gold. Gold is reread before each comparison.
	/// </summary>
	private IEnumerator ExclamationUpdate ( ) {
		while(true) {
			bExclamationState = false;
			
			long nGold = DataManager.Instance.GetGold();
			long nCost = DataManager.Instance.GetPunchLevelUpCost();
			// The caps are 1600, 100, 10, 10, 10 and 30. A capped upgrade never lights the marker,
			// however much gold there is. For example, at punch level 1600 only the other five can
			// set the state.
			if( DataManager.Instance.GetPunchLevel() >= 1600 ) {
			} else if( nCost <= nGold ) {
				bExclamationState = true;
			}
			
			nGold = DataManager.Instance.GetGold();
			nCost = DataManager.Instance.GetSpeedLevelUpCost();
			if( DataManager.Instance.GetAttackSpeedLevel() >= 100 ) {
			} else if( nCost <= nGold ) {
				bExclamationState = true;
			}
			
			nGold = DataManager.Instance.GetGold();
			nCost = DataManager.Instance.GetCriticalChanceLevelUPCost();
			if( DataManager.Instance.GetCriticalChanceLevel() >= 10 ) {
			} else if( nCost <= nGold ) {
				bExclamationState = true;
			}
			
			nGold = DataManager.Instance.GetGold();
			nCost = DataManager.Instance.GetCriticalDamageRateCostGold();
			if( DataManager.Instance.GetCriticalRateLevel() >= 10 ) {
			} else if( nCost <= nGold ) {
				bExclamationState = true;
			}
			
			nGold = DataManager.Instance.GetGold();
			nCost = DataManager.Instance.GetBunnoTouchLevelUpCostGold();
			if( DataManager.Instance.GetBunnoTouchLevel() >= 10 ) {
			} else if( nCost <= nGold ) {
				bExclamationState = true;
			}
			
			nGold = DataManager.Instance.GetGold();
			nCost = DataManager.Instance.GetBunnoTimeLevelUpCostGold();
			if( DataManager.Instance.GetBunnoTimeLevel() >= 30 ) {
			} else if( nCost <= nGold ) {
				bExclamationState = true;
			}
			
			if( bExclamationState ) {
				ExclamationMark.SetActive(true);
			} else {
				ExclamationMark.SetActive(false);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}


	void OnApplicationPause(bool pauseStatus) {
	}

	
	/// <summary>
	/// Builds a yyyymmdd-style integer that grows with each calendar day. A saved day smaller than
	/// today resets and saves all three hot-time flags, then stores today.
	/// </summary>
	private void dayInit() {
		int currentDay = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
		
		if( DataManager.Instance.nInitDay < currentDay ) {
			DataManager.Instance.hotTime1 = false;
			DataManager.Instance.hotTime2 = false;
			DataManager.Instance.hotTime3 = false;

			DataManager.Instance.SaveData(DataManager.Instance.hotTime1, "hotTime1");
			DataManager.Instance.SaveData(DataManager.Instance.hotTime2, "hotTime2");
			DataManager.Instance.SaveData(DataManager.Instance.hotTime3, "hotTime3");

			DataManager.Instance.nInitDay = currentDay;
			DataManager.Instance.SaveData(DataManager.Instance.nInitDay,"nInitDay");
		}
	}
	
	/// <summary>
	/// Registers the base address, service name and key that every later DsHttpsObject.post call in
	/// this class relies on.
	/// </summary>
	private void ralvarenServiceInit() {
		DsHttpsObject.Instance.setRalvarenService(url, serviceName, ralvarenKey);
	}
	
	/// <summary>
	/// Runs the whole startup order. Each wait gates the next step, so music, login and server
	/// calls never start before child components and consent are ready.
	/// </summary>
	private IEnumerator Loading ( ) {
		initIgaworks();
		
		
		title.SetActive(true);
		while(nChildCount != nInitCount) {
			yield return new WaitForEndOfFrame();
		}
		
		// GDPR either sets bGDPR at once or shows the consent popup, and the following loop waits
		// for whichever happens.
		GDPR();
		
		while(!bGDPR) {
			yield return new WaitForEndOfFrame();
		}
		
		SoundManager.instance.PlayMainBGM();
		
		// From here GetInitState reports true.
		bInit = true;
		 
		yield return new WaitForSeconds(1.0f); 
		
		GPGSManager.instance.login();
		
		Debug.Log("initProduct start ");

		// Its callback sets _iapInitComplete, which runNotYetConsum checks before consuming.
		IAPMgr.instance.initProductList(oninitProductResult);
		
		showIgaworksNotiPopup(igaworkPopup);

		StartCoroutine(localCurrentTime());
		
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(dsPromo());
		
		if(DataManager.Instance.snsLinkReward) {
			snsLinkObj.SetActive(false);
		}
		
		title.SetActive(false);
		
		// One-time grant for the Japanese language setting, guarded by the saved jpReward flag.
		if(DataManager.Instance.languageType == DataManager.ELANGUAGE.E_JP && !DataManager.Instance.jpReward) {
			jpRewardCheck();
		}
		
		GPGSManager.instance.CurrentTimeRequest();
		
		if(DataManager.Instance.GetPunchLevel()>=5 && !DataManager.Instance.bBossHideCheck) {
			StageManager.Instance.PunchLevel5Event();
		}
		
		yield return new WaitForSeconds(1f);
		
		
		// Starts the server chain: ban check, then mail list, then mail confirmation, then
		// consuming leftover purchases.
		getBannedUser();
		

		// One-time 1000-jewel grant, guarded by the saved vipReward flag.
		if (globalVal.googlePlus && DataManager.Instance.vipReward == false) {
			DataManager.Instance.vipReward = true;
			DataManager.Instance.SaveData (DataManager.Instance.vipReward, "vipReward");
			DataManager.Instance.AddJewel (1000);
		}
		
		
		yield return new WaitForSeconds(5);
		yield return null;
	}

	/// <summary>
	/// Maps the game language onto a promotion language, falling back to English, and always uses
	/// the google market. It then creates the promotion object and requests info for the saved key
	/// list.
	/// </summary>
	private IEnumerator dsPromo () {
		List<int> promoKeys = DataManager.Instance.arPromoIndex;
		
        DsCrossPromotion.Language lang = DsCrossPromotion.Language.Kr;
		switch (DataManager.Instance.languageType) {
		case DataManager.ELANGUAGE.E_KOR:
			lang = DsCrossPromotion.Language.Kr;
			break;
		case DataManager.ELANGUAGE.E_JP:
			lang = DsCrossPromotion.Language.Jp;
			break;
		case DataManager.ELANGUAGE.E_CN:
			lang = DsCrossPromotion.Language.Cn;
			break;
		case DataManager.ELANGUAGE.E_TW:
			lang = DsCrossPromotion.Language.Tw;
			break;
		case DataManager.ELANGUAGE.E_ENG:
			lang = DsCrossPromotion.Language.Eng;
			break;
		default:
			lang = DsCrossPromotion.Language.Eng;
			break;
		}

		DsCrossPromotion.DSPromotionMarket market = DsCrossPromotion.DSPromotionMarket.google;
		
		market = DsCrossPromotion.DSPromotionMarket.google;
		
		// The reward callback is bound here. onShowDsPromo needs _dsPromotion, so it depends on
		// this coroutine having run.
		_dsPromotion = DsCrossPromotion.create(serviceName, lang, market, onDsPromotionReward);
		_dsPromotion.requestDsCrossPromotionInfo(promoKeys, onDsCrossPromotionInfo);
		yield break;
	}
	
	/// <summary>
	/// A failed request hides the promo icon. A successful one shows it and sets its label from
	/// res.info.
	/// </summary>
	private void onDsCrossPromotionInfo(ResDsPromotion res) {
		Debug.Log("request promotion info success : " + res.success + ", info : " + res.info);
		
		if (res.success != true) {
			Debug.Log("request promotion fail info : " + res.failInfo + ", promoKey : " + res.promoKey);
			
			// The key is saved so the same key is recorded in the list passed on later requests.
			if (res.failInfo == -10) {	// no exist promtiono key (1 time only at once)
				DataManager.Instance.arPromoIndex.Add(res.promoKey);
				DataManager.Instance.SaveData(DataManager.Instance.arPromoIndex ,"arPromoIndex");
			}
			PromoObj.SetActive(false);
			return;
		}
		
		// The icon is activated before showPromoIcon checks for empty info, so a success with
		// empty info shows the icon with its previous label.
		PromoObj.SetActive(true);
		showPromoIcon(res.info);
	}
	
	/// <summary>
	/// Credits a numeric reward, records the key, shows the popup and hides the icon.
	/// </summary>
	private void onDsPromotionReward(int promoKey, string reward) {
		Debug.Log("promotion Key : " + promoKey + ", reward : " + reward);
		
		int jewel = 0;
		// A reward of "50" adds 50 jewels. A non-numeric reward leaves jewel at 0, but the key is
		// still recorded and the popup shows 0.
		if (int.TryParse(reward, out jewel)) {
			DataManager.Instance.AddJewel (jewel);
		}
		
		DataManager.Instance.arPromoIndex.Add(promoKey);
		DataManager.Instance.SaveData(DataManager.Instance.arPromoIndex ,"arPromoIndex");
		
		hotTimePopup.instance.promotionPopup(jewel);

		// hide icon
		PromoObj.SetActive(false);
	}
	
	private void showPromoIcon(string reward) {
		
		if(string.IsNullOrEmpty(reward))
			return;
		PromoObj.SetActive(true);
		PromoLabel.text = "reward :" + reward;
	}
	
	/// <summary>
	/// Hides the icon while the web popup is open. onPopupClosed decides whether it comes back.
	/// </summary>
	public void onShowDsPromo() {
		_dsPromotion.showPromotionPopup(DsCrossPromotion.Popup.Webview, onPopupClosed);
		PromoObj.SetActive(false);
	}
	
	private void onPopupClosed(bool isGoing) {
		// hide icon if going aother app
		PromoObj.SetActive(!isGoing);
	}

	//sns link reward;
	public void snsLinkRewardGo () {
		StartCoroutine(snsLinkReward());
	}

	/// <summary>
	/// Runs once: after 3 seconds it grants 200 jewels, opens reward page 7 and saves the flag that
	/// makes Loading hide snsLinkObj on later launches.
	/// </summary>
	private IEnumerator snsLinkReward()
	{
		while (true)
		{
			yield return new WaitForSeconds(3f);

			DataManager.Instance.AddJewel (200);
			ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(7);

			DataManager.Instance.snsLinkReward = true;
			DataManager.Instance.SaveData(DataManager.Instance.snsLinkReward, "snsLinkReward");
			yield break;
		}
	}

	/// <summary>
	/// Saves the flag before granting, so the 1000 jewels and reward page 8 are given only once.
	/// </summary>
	private void jpRewardCheck()
	{
		DataManager.Instance.jpReward = true;
		DataManager.Instance.SaveData(DataManager.Instance.jpReward, "jpReward");
		DataManager.Instance.AddJewel (1000);
		ShopRewardPage.instance.OnClickShopJewelRewardPageBtn(8);
	}



	//--------------------------------------------
	//------------------- IAP --------------------

	private void oninitProductResult(bool success) {
		Debug.Log("initProduct oninitProductResult: " + success);
		// A failed init leaves the flag false, so runNotYetConsum keeps adding its 0.05 s wait on
		// each pass.
		if (success) {
			_iapInitComplete = true;
		}
	}

	public void IosAppExit () {
		Application.Quit();
	}


	/// <summary>
	/// A stored non-zero "acceptOk" skips the check. GetInt returns 0 when the key is missing, so a
	/// first launch always queries the country. Only a country that needs the popup leaves bGDPR
	/// false here.
	/// </summary>
	private void GDPR() {
		
		int acceptOk;
		
		acceptOk = PlayerPrefs.GetInt("acceptOk");
		
		Debug.Log("iosLog! GDPR start state : " + acceptOk);
		
		if(acceptOk == 0)
		{
			string localISO = string.Empty;
			
			bool acceptPopup = false;
			
			AndroidJavaObject currentActivity = null;
			
			AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass addPlugin = new AndroidJavaClass("localplugin.seed.com.localpluginproj.LocalPlugin");
			AndroidJavaObject LocalPlugin;
			LocalPlugin = addPlugin.CallStatic<AndroidJavaObject>("getInstance");
			
			LocalPlugin.Call("setContext",currentActivity);
			
			localISO = LocalPlugin.Call<string>("GetISOCountry");
			
			Debug.Log("iosLog! GDPR localISO : " + localISO);
			// The listed codes are the 27 EU member states plus GB. Any other code, including an
			// empty one, skips the popup and releases Loading at once.
			switch(localISO)
			{
			case "GR":
			case "NL":
			case "DK":
			case "DE":
			case "LV":
			case "RO":
			case "LU":
			case "LT":
			case "MT":
			case "BE":
			case "BG":
			case "SE":
			case "ES":
			case "SK":
			case "SI":
			case "IE":
			case "EE":
			case "GB":
			case "AT":
			case "IT":
			case "CZ":
			case "HR":
			case "CY":
			case "PT":
			case "PL":
			case "FR":
			case "FI":
			case "HU":
				acceptPopup = true;
				break;
				
			default:
				break;
			}
			
			if(acceptPopup)
			{
				// The prompt is parented under the centre UI anchor, with unit scale and zero
				// local position so it appears centred.
				GameObject acceptObj = Resources.Load("accept/AcceptPrefabPopup") as GameObject;
				
				GameObject acceptObjInstance = GameObject.Instantiate(acceptObj);
				acceptObjInstance.name = "AcceptPrefabPopup";
				acceptObjInstance.transform.parent = GameObject.Find("UI Root/Camera/Center").transform;
				acceptObjInstance.transform.localScale = new Vector3(1, 1, 1);
				acceptObjInstance.transform.localPosition = Vector3.zero;
			}
			else
			{
				bGDPR = true;
			}
		}
		else 
		{
			bGDPR = true;
		}
	}

	/// <summary>
	/// Requests at most one mail from page 1. If the user id is 3 characters or shorter, nothing is
	/// posted and the chain ends without the consume loop.
	/// </summary>
	public void requsetGetMailList() {
		string uid = string.Empty;
		uid = NuclickerSocial.instance.getGpgUserId();
		if(uid.Length > 3) {
			DMSimpleJSON.JSONClass sendParam = new DMSimpleJSON.JSONClass();
			sendParam ["userId"] = uid;
			sendParam ["listCount"].AsInt = 1;
			sendParam ["page"].AsInt = 1;
			
			DsHttpsObject.Instance.post("getMailList", sendParam.ToString (), ResultGetMailList);
		}
	}
	
	/// <summary>
	/// An empty or unparsable response ends the chain. A returned mail goes on to confirmation, and
	/// no mail goes straight to consuming leftover purchases.
	/// </summary>
	public void ResultGetMailList (int id, string resJson) {
		if (resJson == null || resJson.Length <= 0) {
			return;
		}

		DMSimpleJSON.JSONNode aNode = DMSimpleJSON.JSON.Parse (resJson);
		if(aNode == null) { return; }

		DMSimpleJSON.JSONArray itemArr = aNode["result"].AsArray;
		if (itemArr != null && itemArr.Count > 0) {
			mailMessage = itemArr[0]["message"].Value;
			mailId = itemArr[0]["mailId"].Value;
			mailItem = itemArr[0]["item"];
			requsetConfirmMail();
		} else {
			StartCoroutine(runNotYetConsum());
		}
	}

	/// <summary>
	/// Uses the mailId stored by ResultGetMailList and asks the server to delete the mail once it
	/// is confirmed.
	/// </summary>
	public void requsetConfirmMail() {
		Debug.Log("requsetConfirmMail Start");
		DMSimpleJSON.JSONClass sendParam = new DMSimpleJSON.JSONClass ();
		sendParam["mailId"] = mailId;
		sendParam["isDel"].AsBool = true;
		
		DsHttpsObject.Instance.post("confirmMail", sendParam.ToString (), ResultConfirmMail);
	}

	/// <summary>
	/// Every path ends by starting runNotYetConsum. Only a response with success true grants the
	/// stored item.
	/// </summary>
	public void ResultConfirmMail (int id, string resJson) {
		Debug.Log("ResultConfirmMail Start  resJson : " + resJson);

		if (resJson == null || resJson.Length <= 0) {
			StartCoroutine(runNotYetConsum());
			return;
		}
		
		Debug.Log("ResultConfirmMail Start  resJson : " + resJson);
		
		DMSimpleJSON.JSONNode aNode = DMSimpleJSON.JSON.Parse (resJson);
		if (aNode == null) { StartCoroutine(runNotYetConsum()); return; }

		if(aNode["success"].AsBool) {
			getMailComplete(mailItem);
			// Cleared after getMailComplete, because the mail popup reads this message.
			mailMessage = string.Empty;
		}
		
		StartCoroutine(runNotYetConsum());
	}
	
	/// <summary>
	/// Grants the item's cash as jewels with a popup. A missing or zero cash value grants nothing.
	/// </summary>
	private void getMailComplete (DMSimpleJSON.JSONNode item) {
		int nCash = item["cash"].AsInt;
		if(nCash>0) {
			DataManager.Instance.AddJewel(nCash);
			hotTimePopup.instance.mailPopup(nCash, mailMessage);
		}

		item = null;
	}

	/// <summary>
	/// Posts the user id even when it is empty. requsetBannedUser continues the chain.
	/// </summary>
	private void getBannedUser() {
		string uid = string.Empty;
		uid = NuclickerSocial.instance.getGpgUserId();
		DMSimpleJSON.JSONClass sendParam = new DMSimpleJSON.JSONClass();
		sendParam ["userId"] = uid;
		
		DsHttpsObject.Instance.post("getBannedUser", sendParam.ToString(), requsetBannedUser);
	}

	/// <summary>
	/// An empty response still moves on to the mail list, but an unparsable one stops the chain.
	/// MessagePopup's ban handler runs only when success is true and info equals 0.
	/// </summary>
	private void requsetBannedUser (int id, string resJson) {
		Debug.Log("requsetBannedUser Start  resJson : " + resJson);
		
		if (resJson == null || resJson.Length <= 0) {
			requsetGetMailList();
			return;
		}

		DMSimpleJSON.JSONNode aNode = DMSimpleJSON.JSON.Parse (resJson);
		if(aNode == null) { return; }
		int banNum = aNode["info"].AsInt;
		if(aNode["success"].AsBool && banNum==0) {
			MessagePopup.instance.OnClickBan();
		}
		requsetGetMailList();
	}

	/// <summary>
	/// Consumes leftover purchases one at a time in list order, roughly once per second, and stops
	/// when the list is empty. An id is removed only on a successful result, so a failing id is
	/// retried on each pass.
	/// </summary>
	private IEnumerator runNotYetConsum() {
		while (true) {
			Debug.Log("runNotYetConsum() notYetConsumeIdListCount : " + IAPMgr.instance._notYetConsumeIdList.Count);
			if (!_iapInitComplete) {
				yield return new WaitForSeconds(0.05f);
			}
			if (IAPMgr.instance._notYetConsumeIdList.Count <= 0)
				yield break;
			
			// A request is still pending, so the loop waits an extra 0.5 s before sending the same
			// or the next first id.
			if (_runNotYetConsumeId != null) {
				yield return new WaitForSeconds(0.5f);
			}

			_runNotYetConsumeId = IAPMgr.instance._notYetConsumeIdList[0];
			Debug.Log("runNotYetConsum() request id : " + _runNotYetConsumeId);
			MadIAP.instance.notYetConsumeProduct(_runNotYetConsumeId, onNotYetConsumeResult);
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// On success, removes the finished id and clears the pending marker. On failure it changes
	/// nothing, so the loop retries.
	/// </summary>
	private void onNotYetConsumeResult(bool success, string completeConsumeId) {
		Debug.Log("onNotYetConsumeResult() comeplete id : " + completeConsumeId);
		if (success) {
			if (IAPMgr.instance._notYetConsumeIdList.Contains(completeConsumeId))
				IAPMgr.instance._notYetConsumeIdList.Remove(completeConsumeId);
			
			_runNotYetConsumeId = null;
			
			if (IAPMgr.instance._notYetConsumeIdList.Count <= 0) {
				StopCoroutine("runNotYetConsum");
			}
		}
	}
}
