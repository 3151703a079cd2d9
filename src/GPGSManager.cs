/*
 * Runs cloud save backup and restore and reports achievements through popup UI. SaveBtn or LoadBtn
 * set bSave and open QuestionBox, and YesBtn then runs SaveData or LoadData. Those read the user
 * id from NuclickerSocial, sign in first when the id is "0" or empty, and post JSON built with
 * JsonUtility to Mad.DsHttpsObject. Each response handler parses the reply, stores the server time
 * in GameManager.Instance.LOCAL_SECOND and writes localized result text into TitleLabel and
 * stateText. The Nopopup variants use bSaving to block overlapping saves, and the achievement
 * helpers resend every threshold that DataManager's counters have reached.
 */
using UnityEngine;
using System.Collections;


public class GPGSManager : MonoBehaviour
{
	/// <summary>
	/// Request body for the "userDataBackup" post. JsonUtility uses the field names uid and data as
	/// JSON keys, so renaming a field changes what the server receives.
	/// </summary>
	[SerializeField]
	public class UserDataBackup
	{
		public string uid;
		public SerializableDataClass data;
	}
	/// <summary>
	/// Reply to a backup. info selects the message shown, currentTime is parsed as a whole number,
	/// and detail is text shown only when info is not 0, 1 or 2.
	/// </summary>
	[SerializeField]
	public class UserDataBackupResponse
	{
		public bool success;
		public int info;
		public string currentTime;
		public string detail;
	}

	/// <summary>
	/// Body of the "userDataRestore" post, carrying only uid.
	/// </summary>
	[SerializeField]
	public class UserDataRestore
	{
		public string uid;
	}
	
	/// <summary>
	/// Reply to a restore. Unlike the backup reply, detail holds the save data object itself, and
	/// it is applied only when info is 0.
	/// </summary>
	[SerializeField]
	public class UserDataRestoreResponse
	{
		public bool success;
		public int info;
		public string currentTime;
		public SerializableDataClass detail;
	}
    
     
    [SerializeField]
    public class ServerTimeRestore
    {
        public string uid;
    }

    /// <summary>
    /// Reply to "getCurrentTime"; only currentTime is read.
    /// </summary>
    [SerializeField]
    public class ServerTimeResponse
    {
        public string currentTime;
    }


	/// <summary>
	/// Assigned in Awake, so each Awake overwrites it and other scripts reach the most recently
	/// awakened manager through it.
	/// </summary>
	static public GPGSManager instance;

	private System.Action<bool> signInCallback;

	/// <summary>
	/// Popups toggled with SetActive. GoogleBox shows sign-in status, ResultBox shows every outcome
	/// message, and QuestionBox is the confirmation prompt for save or load.
	/// </summary>
	public GameObject GoogleBox;
	public GameObject ResultBox;
	public GameObject QuestionBox;
	
	public UILabel TitleLabel;
	public UILabel LoginLabel;	
	public UILabel LogLabel;	
	public UILabel stateText;
	public UILabel UserIDText;

	/// <summary>
	/// Title label of QuestionBox's first child. It is looked up only in login, so SaveBtn and
	/// LoadBtn rely on login having run before them.
	/// </summary>
	private UILabel QuestionBoxTitleLabel;

	/// <summary>
	/// Set to true by SaveBtn and to false by LoadBtn, and read by YesBtn to choose which action
	/// the confirmation runs.
	/// </summary>
	private bool bSave = true;

    /// <summary>
    /// True while a SaveDataNopopup upload is pending, which makes repeat calls return at once. It
    /// is cleared when BackupDataNopopup rejects its input, when its reply arrives, or when
    /// SaveDataLoginDelegte runs.
    /// </summary>
    private bool bSaving = false;

	[SerializeField]
	private int _cur_post_id;

	
	/// <summary>
	/// Polls every 0.1 seconds until DataManager.Instance exists and reports bReady, then ends one
	/// frame later. It sets nothing, so its only effect is to wait for that readiness.
	/// </summary>
	IEnumerator Init()
	{
		while (DataManager.Instance == null)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		while (!DataManager.Instance.bReady)
		{
			yield return new WaitForSeconds(0.1f);
		}

        yield return null;
	}
	
	public void login()
	{

		// Starts sign-in; loginDelegte receives the outcome.
		NuclickerSocial.instance.onGpgLogin( loginDelegte );
		QuestionBoxTitleLabel = QuestionBox.transform.GetChild(0).GetComponent<UILabel>();

	}

	/// <summary>
	/// Handles the sign-in outcome. On success it copies the user id into UserIDText and
	/// MadIAP.instance.userId and shows success text; on failure it shows failure text. ResultBox
	/// opens in both cases.
	/// </summary>
	private void loginDelegte( bool success )
	{
		if( success )
		{
			UserIDText.text = NuclickerSocial.instance.getGpgUserId();
            // The IAP user id is read back from the label, so both hold the same string.
            MadIAP.instance.userId = UserIDText.text;

            TitleLabel.text = "SignIn Success!";
            stateText.text = DataManager.Instance.GetLanguage(499);
            LoginLabel.text = DataManager.Instance.GetLanguage(500);            
		}
		else
		{
			UserIDText.text = DataManager.Instance.GetLanguage(501);
			TitleLabel.text = "SignIn Fail!";
			stateText.text = DataManager.Instance.GetLanguage(502);
		}
		ResultBox.SetActive(true);
	}

	void Awake()
	{
		instance = this;		
		StartCoroutine(Init());
	}
	
	void Start( )
	{

	}

	/// <summary>
	/// Runs the same sign-in as login but does not look up QuestionBoxTitleLabel.
	/// </summary>
	public void SignInOut()
	{
		NuclickerSocial.instance.onGpgLogin(loginDelegte);
	}
	
	
	public void OnClickGoogleBtn()
	{
		UserIDText.text = NuclickerSocial.instance.getGpgUserId();
		
		// Ids shorter than three characters, such as "0" or an empty string, are shown with the
		// not-signed-in texts; longer ids keep the id in the label.
		if( UserIDText.text.Length < 3 )
		{
			UserIDText.text = DataManager.Instance.GetLanguage(495);
			LoginLabel.text = DataManager.Instance.GetLanguage(503);
		}
		else
		{
			LoginLabel.text = DataManager.Instance.GetLanguage(500);
		}

		GoogleBox.SetActive( true );
	}
	public void OnClickCloseGoogleBtn()
	{
		GoogleBox.SetActive( false );
	}
	
	
	/// <summary>
	/// Closing the result popup also calls BlindSetting(false) on DataManager.
	/// </summary>
	public void OnClickCloseResultBox()
	{
		ResultBox.SetActive(false);
        DataManager.Instance.BlindSetting(false);
	}

    /// <summary>
    /// Runs whichever action SaveBtn or LoadBtn last armed through bSave. bSave starts true, so if
    /// neither button was pressed a save runs.
    /// </summary>
    public void YesBtn()
    {
        if (bSave == true)
            SaveData();
        else
            LoadData();
    }

    public void NoBtn()
    {
        QuestionBox.SetActive(false);
    }
	
	/// <summary>
	/// Sets the prompt text, arms saving and opens the confirmation; nothing is uploaded until
	/// YesBtn is pressed.
	/// </summary>
	public void SaveBtn()
	{
        QuestionBoxTitleLabel.text =  DataManager.Instance.GetLanguage(504);
		bSave = true;
		QuestionBox.SetActive(true);

	}
	
	/// <summary>
	/// Closes the prompt, then backs up at once if an id is present. An id of "0" or empty triggers
	/// sign-in first, and SaveDataLoginDelegte continues the backup afterwards.
	/// </summary>
	void SaveData()
	{
		QuestionBox.SetActive(false);

		string id = string.Empty;
		
		id = NuclickerSocial.instance.getGpgUserId();
		
		if (id=="0"||id==string.Empty)
		{
			NuclickerSocial.instance.onGpgLogin(SaveDataLoginDelegte);
		}
		else 
		{
			// JsonTest.instance.GetSaveData supplies the current game state to upload.
			BackupData(id, JsonTest.instance.GetSaveData());

		}
	}

    public void SaveDataNopopup()
    {
        // 저장할때 취소했을 경우 nullpointException 오류
        // 구글에서 데이터를 요청하기 전에 취소를 누름
        // 질문 Yes, No 상자를 열지 않도록 함.

		if (bSaving == true)
			return;

		QuestionBox.SetActive(false);
		// Set before either branch, so the flag already blocks re-entry while sign-in or the
		// upload is pending.
		bSaving = true;
		string id = string.Empty;
		
		id = NuclickerSocial.instance.getGpgUserId();
		
		if (id=="0"||id==string.Empty)
		{
			// After sign-in, SaveDataLoginDelegte runs BackupData, so this path ends in
			// BackupDataResponse rather than in the no-popup handler.
			NuclickerSocial.instance.onGpgLogin(SaveDataLoginDelegte);
		}
		else 
		{
			BackupDataNopopup(id, JsonTest.instance.GetSaveData());

		}

    }

	/// <summary>
	/// Clears bSaving first so that a later SaveDataNopopup is allowed again. It then backs up with
	/// the new id on success, or shows the sign-in failure popup.
	/// </summary>
	void SaveDataLoginDelegte( bool success )
	{
		bSaving = false;
		if( success )
		{
			string id = string.Empty;
			
			id = NuclickerSocial.instance.getGpgUserId();
			
			BackupData(id, JsonTest.instance.GetSaveData());
		}
		else
		{
			ResultBox.SetActive(true);
			UserIDText.text = DataManager.Instance.GetLanguage(501);
			TitleLabel.text = "SignIn Fail!";
			stateText.text = DataManager.Instance.GetLanguage(502);
			return;
		}
	}
	
	/// <summary>
	/// Validates, then uploads. An id of "0", or save data whose CheckValid returns false, opens
	/// ResultBox with an error and sends nothing. Otherwise uid and data are wrapped in
	/// UserDataBackup, serialized and posted, with BackupDataResponse as the callback.
	/// </summary>
	public void BackupData(string userID, SerializableDataClass UserData)
	{		
		if (userID=="0")
		{
			ResultBox.SetActive(true);
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(501);
			return;
		}
		
		if (UserData.CheckValid()==false)
		{   
			ResultBox.SetActive(true);
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(506);
			return;
		}

        UserDataBackup send =new UserDataBackup();
		
		send.uid = userID;
		send.data = UserData;
		
		string str = JsonUtility.ToJson(send);
		
		Mad.DsHttpsObject.Instance.post("userDataBackup", str, BackupDataResponse );

	}

	
	/// <summary>
	/// Parses the backup reply, opens ResultBox and shows the result chosen by info.
	/// </summary>
	void BackupDataResponse(int id, string resJson)
	{
		if (resJson == null) 
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(507);
		}
		
		Debug.Log("id = " + id + " resJson = " + resJson);
		
		UserDataBackupResponse response = new UserDataBackupResponse();
		
		// The object created above is replaced by the parse result; a null result leads to the
		// error branch below.
		response = JsonUtility.FromJson<UserDataBackupResponse>(resJson);
		
		ResultBox.SetActive(true);

		if (response==null)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(507);
			return;
		}

		// The time string is parsed as a long, divided by 1000 with integer division and stored as
		// an int in LOCAL_SECOND. For example, "5250" becomes 5.
		long serverTime;
		serverTime = long.Parse(response.currentTime);
		serverTime = serverTime/1000;
		GameManager.Instance.LOCAL_SECOND = (int)serverTime;
		
		// info values 0 and 1 show the same success text, 2 shows its own error text, and any
		// other value shows the server's detail string.
		if (response.info==0)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(508);
			stateText.text = DataManager.Instance.GetLanguage(509);
		}
		else if (response.info==1)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(508);
			stateText.text = DataManager.Instance.GetLanguage(509);		
		}
		else if (response.info==2)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(510);		
		}
		else
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = response.detail;		
		}
	}

    /// <summary>
    /// Mirrors BackupData for the no-popup path. It also clears bSaving on each early return so
    /// later saves are not blocked, and it sends the reply to BackupDataResponseNopopup.
    /// </summary>
    public void BackupDataNopopup(string userID, SerializableDataClass UserData)
    {
		if (userID=="0")
		{
			ResultBox.SetActive(true);

			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(501);
            bSaving = false;
			return;
		}
		
		if (UserData.CheckValid()==false)
		{   
			ResultBox.SetActive(true);

			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(506);
            bSaving = false;
			return;
		}

        UserDataBackup send =new UserDataBackup();
		
		send.uid = userID;
		send.data = UserData;
		
		string str = JsonUtility.ToJson(send);
		
		Mad.DsHttpsObject.Instance.post("userDataBackup", str, BackupDataResponseNopopup );
    }

	/// <summary>
	/// Clears bSaving as soon as the reply arrives, then handles it like BackupDataResponse but
	/// writes the labels without opening ResultBox.
	/// </summary>
	void BackupDataResponseNopopup(int id, string resJson)
	{
        bSaving = false;

		if (resJson == null) 
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(507);
		}
		
		Debug.Log("id = " + id + " resJson = " + resJson);
		
		UserDataBackupResponse response = new UserDataBackupResponse();
		
		response = JsonUtility.FromJson<UserDataBackupResponse>(resJson);
		
		if (response==null)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(507);
			return;
		}

		long serverTime;
		serverTime = long.Parse(response.currentTime);
		serverTime = serverTime/1000;
		GameManager.Instance.LOCAL_SECOND = (int)serverTime;
		
		if (response.info==0)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(508);
			stateText.text = DataManager.Instance.GetLanguage(509);
		}
		else if (response.info==1)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(508);
			stateText.text = DataManager.Instance.GetLanguage(509);		
		}
		else if (response.info==2)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = DataManager.Instance.GetLanguage(510);		
		}
		else
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(505);
			stateText.text = response.detail;		
		}
	}
	
	/// <summary>
	/// Sets the prompt text, arms loading by setting bSave to false and opens the confirmation.
	/// </summary>
	public void LoadBtn()
	{
		QuestionBoxTitleLabel.text = DataManager.Instance.GetLanguage(511);
		bSave = false;
		QuestionBox.SetActive(true);
	}
	
	/// <summary>
	/// After sign-in for a load, restores with the new id or shows the sign-in failure popup.
	/// </summary>
	void LoadDataLoginDelegte( bool success )
	{
		if( success )
		{
			RestoreData(NuclickerSocial.instance.getGpgUserId());
		}
		else
		{
			ResultBox.SetActive(true);
			UserIDText.text = DataManager.Instance.GetLanguage(501);
			TitleLabel.text = "SignIn Fail!";
			stateText.text = DataManager.Instance.GetLanguage(502);
			return;
		}
	}
	
	/// <summary>
	/// Closes the prompt and restores at once if an id is present. An id of "0" or empty goes
	/// through sign-in and LoadDataLoginDelegte first.
	/// </summary>
	void LoadData()
	{
		QuestionBox.SetActive(false);
		
		string id = string.Empty;		
		id = NuclickerSocial.instance.getGpgUserId();
		
		if (id=="0"||id==string.Empty)
		{
			NuclickerSocial.instance.onGpgLogin(LoadDataLoginDelegte);
		}
		else 
		{
			RestoreData( id );
		}
	}
	
	/// <summary>
	/// Posts a restore request for the id. An id of "0" returns without showing any popup.
	/// </summary>
	public void RestoreData(string userID)
	{
		if (userID=="0")
			return;
		
		UserDataRestore send = new UserDataRestore();
		
		send.uid = userID;
		
		// The false argument turns off pretty printing, which gives compact JSON.
		string str = JsonUtility.ToJson(send,false);
		
		Debug.Log(str);
		
		// TimeReset runs before the post, so it takes effect whether or not the restore later
		// succeeds.
		DataManager.Instance.TimeReset();
		
		Mad.DsHttpsObject.Instance.post("userDataRestore", str, RestoreDataResponse );
	}
	
	/// <summary>
	/// Parses the restore reply and opens ResultBox. Save data is applied only when the parse
	/// succeeds, the day-string check below passes and info is 0.
	/// </summary>
	void RestoreDataResponse(int id, string resJson)
	{
		if (resJson == null) 
		{
			Debug.Log ("resJson is null");
		}
		
		Debug.Log("id = " + id + " resJson = " + resJson);
		
		UserDataRestoreResponse response = new UserDataRestoreResponse();
		
		response = JsonUtility.FromJson<UserDataRestoreResponse>(resJson);
		
		
		ResultBox.SetActive(true);

		// A null parse result shows the load error text and stops before anything is applied.
		if (response==null)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(512);
			stateText.text = DataManager.Instance.GetLanguage(513);
			return;
		}
		
		// Refuses the restore with its own message when the second sSaveDayString entry is
		// non-empty or equals words[1]. This check runs before the server time is stored.
		if (DataManager.Instance.sSaveDayString[1] != string.Empty || DataManager.Instance.sSaveDayString[1]==DataManager.Instance.words[1] )
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(512);
			stateText.text = DataManager.Instance.GetLanguage(514);
			return;
		}
		
		// Same conversion as in the backup replies: parse, divide by 1000, then store as an int.
		long serverTime;
		serverTime = long.Parse(response.currentTime);
		serverTime = serverTime/1000;
		GameManager.Instance.LOCAL_SECOND = (int)serverTime;
		
		if (response.info==0)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(515);
			stateText.text = string.Empty;
			// The downloaded detail replaces the game state through JsonTest. The restore flag is
			// then set and persisted with DataManager.SaveData under the key "restore".
			JsonTest.instance.SetSaveData(response.detail);
			
			DataManager.Instance.restore = true;
			DataManager.Instance.SaveData(DataManager.Instance.restore, "restore");
		}
		else if (response.info==1)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(512);
			stateText.text = DataManager.Instance.GetLanguage(516);		
		}
		else if (response.info==2)
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(512);
			stateText.text = DataManager.Instance.GetLanguage(510);		
		}
		else
		{
			TitleLabel.text = DataManager.Instance.GetLanguage(512);
			// For any other info value, the detail object's ToString result is shown.
			stateText.text = response.detail.ToString();	
		}
	}

    // 만일복원 기능으로 재시작할 때 호출... 게임 재시작 하기 버튼 ...
    public void reStart()
    {
		// Hides ResultBox's child named CloseBtn if it exists, so the popup cannot be dismissed
		// during the countdown, then starts the countdown that quits the app.
		Transform tfr = ResultBox.transform.Find("CloseBtn");
		if (tfr != null)
		{
			tfr.gameObject.SetActive( false );
		}
	
	
        StartCoroutine(reStartCC());
    }

    /// <summary>
    /// Counts down once per second. end is decremented before each wait, so the label shows 5, 4,
    /// 3, 2, 1 and 0 over six seconds; after 0 is shown the loop breaks and gameQuit runs.
    /// </summary>
    IEnumerator reStartCC()
    {
		int end = 6;
        while (true)
        {            
			end--;
            yield return new WaitForSeconds(1.0f);
		   stateText.text = string.Format("{0}\n({1})",DataManager.Instance.GetLanguage(418),end);
		   if (end==0)
		   {
				Debug.Log ("test!!!!!reStartCC end");
				
				break;
		   }
		   
        }
		
		
		gameQuit();
    }	

    public void gameQuit()
    {
        Debug.Log("test!!!!! gameQuit");
        // Exit goes through GameManager.Instance.IosAppExit.
        GameManager.Instance.IosAppExit();
		
    }

    /// <summary>
    /// Resets DataManager's time state, then asks the server for its time with an empty JSON body;
    /// CurrentTimeDataResponse stores the answer.
    /// </summary>
    public void CurrentTimeRequest()
    {
        
         DataManager.Instance.TimeReset();

        Mad.DsHttpsObject.Instance.post("getCurrentTime", "{}", CurrentTimeDataResponse);
    }

    /// <summary>
    /// Stores the server time in LOCAL_SECOND the same way as the other handlers. A null parse
    /// result shows the load error text, and ResultBox is not opened here.
    /// </summary>
    void CurrentTimeDataResponse(int id, string resJson)
    {
        if (resJson == null) 
        {
            Debug.Log ("resJson is null");
        }
        
        Debug.Log("id = " + id + " resJson = " + resJson);
        
        ServerTimeResponse response = new ServerTimeResponse();
        
        response = JsonUtility.FromJson<ServerTimeResponse>(resJson);
        
        if (response==null)
        {
            TitleLabel.text = DataManager.Instance.GetLanguage(512);
            stateText.text = DataManager.Instance.GetLanguage(513);
            return;
        }
        
        long serverTime;
        serverTime = long.Parse(response.currentTime);
        serverTime = serverTime/1000;

        GameManager.Instance.LOCAL_SECOND = (int)serverTime;
      

    }

    // 이전 코드 중복 방지를 위해 함수로 교체
    static void UnlockAchievementPunchLevel(int nPunchLevel)
    {
        // 펀치 레벨업 5
        if (nPunchLevel >= 5)
        {
            // Thresholds are checked independently rather than with else, so every level reached
            // is sent again on each call. A level of 25 sends the 5, 10 and 20 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_5");
        }

        // 펀치 레벨업 10
        if (nPunchLevel >= 10)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_10");
        }

        // 펀치 레벨업 20
        if (nPunchLevel >= 20)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_20");
        }

        // 펀치 레벨업 50
        if (nPunchLevel >= 50)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_50");
        }

        // 펀치 레벨업 70
        if (nPunchLevel >= 70)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_70");
        }

        // 펀치 레벨업 100
        if (nPunchLevel >= 100)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_100");
        }

        // 펀치 레벨업 200
        if (nPunchLevel >= 200)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_200");
        }

        // 펀치 레벨업 300
        if (nPunchLevel >= 300)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_300");
        }

        // 펀치 레벨업 400
        if (nPunchLevel >= 400)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_400");
        }

        // 펀치 레벨업 500
        if (nPunchLevel >= 500)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_LEVEL_500");
        }
    }

    // 작실 이펙트
    static void UnlickAchievementBunnoPunchUse(int nUseCount)
    {
        // 작실 이펙트
        if (nUseCount >= 100)
        {
            // Same cumulative pattern: a count of 400 sends the 100 and 300 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_100");
        }

        // 작실 이펙트
        if (nUseCount >= 300)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_300");
        }

        // 작실 이펙트
        if (nUseCount >= 500)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_500");
        }

        // 작실 이펙트
        if (nUseCount >= 1000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_1000");
        }

        // 작실 이펙트
        if (nUseCount >= 3000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_3000");
        }

        // 작실 이펙트
        if (nUseCount >= 5000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_5000");
        }

        // 작실 이펙트
        if (nUseCount >= 10000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_10000");
        }

        // 작실 이펙트
        if (nUseCount >= 30000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_30000");
        }

        // 작실 이펙트
        if (nUseCount >= 50000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_50000");
        }

        // 작실 이펙트
        if (nUseCount >= 100000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BUNNO_EFFECT_100000");
        }
    }

    // 적 조지기 도전
    static void UnlickAchievementEnemyKill(int nKillCount)
    {
        // 적 조지기 도전
        if (nKillCount >= 100)
        {
            // A kill count of 1200 sends the 100, 300, 500 and 1000 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_100");
        }

        // 적 조지기 도전
        if (nKillCount >= 300)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_300");
        }

        // 적 조지기 도전
        if (nKillCount >= 500)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_500");
        }

        // 적 조지기 도전
        if (nKillCount >= 1000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_1000");
        }

        // 적 조지기 도전
        if (nKillCount >= 3000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_3000");
        }

        // 적 조지기 도전
        if (nKillCount >= 5000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_5000");
        }

        // 적 조지기 도전
        if (nKillCount >= 10000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_10000");
        }

        // 적 조지기 도전
        if (nKillCount >= 30000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_30000");
        }

        // 적 조지기 도전
        if (nKillCount >= 50000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_50000");
        }

        // 적 조지기 도전
        if (nKillCount >= 100000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_ENEMY_HUNTING_100000");
        }
    }

    // 보스모드 도전
    static void UnlickAchievementBosschallenge(int nChallengeCount)
    {
        // 보스모드 도전
        if (nChallengeCount >= 10)
        {
            // A count of 45 sends the 10, 20, 30 and 40 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_10");
        }

        // 보스모드 도전
        if (nChallengeCount >= 20)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_20");
        }

        // 보스모드 도전
        if (nChallengeCount >= 30)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_30");
        }

        // 보스모드 도전
        if (nChallengeCount >= 40)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_40");
        }

        // 보스모드 도전
        if (nChallengeCount >= 50)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_50");
        }

        // 보스모드 도전
        if (nChallengeCount >= 100)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_100");
        }

        // 보스모드 도전
        if (nChallengeCount >= 200)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_200");
        }

        // 보스모드 도전
        if (nChallengeCount >= 300)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_300");
        }

        // 보스모드 도전
        if (nChallengeCount >= 400)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_400");
        }

        // 보스모드 도전
        if (nChallengeCount >= 500)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_500");
        }
    }

    // 보스모드 처치
    static void UnlickAchievementBossModeKill(int nKillCount)
    {
        // 보스모드 처치
        if (nKillCount >= 30)
        {
            // Below 30 nothing is sent; 75 sends the 30, 50 and 70 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_30");
        }

        // 보스모드 처치
        if (nKillCount >= 50)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_50");
        }

        // 보스모드 처치
        if (nKillCount >= 70)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_70");
        }

        // 보스모드 처치
        if (nKillCount >= 100)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_100");
        }

        // 보스모드 처치
        if (nKillCount >= 300)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_300");
        }

        // 보스모드 처치
        if (nKillCount >= 500)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_500");
        }

        // 보스모드 처치
        if (nKillCount >= 700)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_700");
        }

        // 보스모드 처치
        if (nKillCount >= 1000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_1000");
        }

        // 보스모드 처치
        if (nKillCount >= 2000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_2000");
        }

        // 보스모드 처치
        if (nKillCount >= 5000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_BOSSMODE_KILL_5000");
        }
    }

    // 펀치 수집
    static void UnlickAchievementPunchCollect(int nCollectCount)
    {
        // 펀치 수집
        if (nCollectCount >= 10)
        {
            // Ten steps of 10: a count of 35 sends the 10, 20 and 30 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_10");
        }

        // 펀치 수집
        if (nCollectCount >= 20)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_20");
        }

        // 펀치 수집
        if (nCollectCount >= 30)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_30");
        }

        // 펀치 수집
        if (nCollectCount >= 40)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_40");
        }

        // 펀치 수집
        if (nCollectCount >= 50)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_50");
        }

        // 펀치 수집
        if (nCollectCount >= 60)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_60");
        }

        // 펀치 수집
        if (nCollectCount >= 70)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_70");
        }

        // 펀치 수집
        if (nCollectCount >= 80)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_80");
        }

        // 펀치 수집
        if (nCollectCount >= 90)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_90");
        }

        // 펀치 수집
        if (nCollectCount >= 100)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_PUNCH_COLLECT_100");
        }
    }

    // 스킨 수집
    static void UnlickAchievementSkinCollect(int nCollectCount)
    {
        // 스킨 수집
        if (nCollectCount >= 5)
        {
            // Steps of 5 up to 50: a count of 12 sends the 5 and 10 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_5");
        }

        // 스킨 수집
        if (nCollectCount >= 10)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_10");
        }

        // 스킨 수집
        if (nCollectCount >= 15)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_15");
        }

        // 스킨 수집
        if (nCollectCount >= 20)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_20");
        }

        // 스킨 수집
        if (nCollectCount >= 25)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_25");
        }

        // 스킨 수집
        if (nCollectCount >= 30)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_30");
        }

        // 스킨 수집
        if (nCollectCount >= 35)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_35");
        }

        // 스킨 수집
        if (nCollectCount >= 40)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_40");
        }

        // 스킨 수집
        if (nCollectCount >= 45)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_45");
        }

        // 스킨 수집
        if (nCollectCount >= 50)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_SKIN_COLLECT_50");
        }
    }

    // 힘의 원천 끓어오르기
    static void UnlickAchievementPotionUse(int nUseCount)
    {
        // 힘의 원천 끓어오르기
        if (nUseCount >= 10)
        {
            // A count of 150 sends the 10, 30, 50, 70 and 100 achievements.
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_10");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 30)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_30");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 50)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_50");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 70)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_70");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 100)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_100");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 300)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_300");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 500)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_500");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 700)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_700");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 1000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_1000");
        }

        // 힘의 원천 끓어오르기
        if (nUseCount >= 2000)
        {
            NuclickerSocial.instance.onSendAchievement("", "YOUR_ACHIEVEMENT_ID_POTION_2000");
        }
    }

    // 이전 코드 중복 방지를 위해 기능을 하나의 함수로 통합
    public void UnlockAchievementAll()
    {
        // Reads each counter from DataManager and passes it to its helper, so every achievement
        // reached so far is sent again each time this runs.
        UnlockAchievementPunchLevel(DataManager.Instance.GetPunchLevel());
        UnlickAchievementBunnoPunchUse(DataManager.Instance.nBunnoUseCount);
        UnlickAchievementEnemyKill(DataManager.Instance.nEnemyKillCount);
        UnlickAchievementBosschallenge(DataManager.Instance.nBossModechallengeCount);
        UnlickAchievementBossModeKill(DataManager.Instance.nBossModKillCount);
        UnlickAchievementPunchCollect(DataManager.Instance.nPunchCollectCount);
        UnlickAchievementSkinCollect(DataManager.Instance.nSkinCollectCount);
        UnlickAchievementPotionUse(DataManager.Instance.nPotionUseCount);
    }

    public void ShowAchievementUI()
    {
        // Calls NuclickerSocial's achievement UI hook first, then resends reached achievements,
        // then opens Unity's Social achievements screen, in that order.
        NuclickerSocial.instance.onShowAchievementUi();

        UnlockAchievementAll();

        Social.ShowAchievementsUI();
    }
}
