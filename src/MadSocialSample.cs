/*
 * Wires a test screen of three button panels, Fb, Gpg and IOSGC, to three provider singletons. For
 * each panel, Awake builds a dictionary from an enum key to a Button found by child path and
 * starts every button disabled. It then calls the provider's initialized with a callback that
 * turns the whole panel on or off from its result. Button handlers call the provider and log what
 * comes back. The login and send-achievement buttons are disabled while a request is pending, and
 * their result callbacks turn them back on (login only on failure).
 */
using UnityEngine;
using Mad;
using UnityEngine.UI;
using System.Collections.Generic;

public class MadSocialSample : MonoBehaviour {
	

	/// <summary>
	/// Keys of _btnFb, one per button in the Fb panel; initFbUi fills every key, so setFbBtnEnable
	/// reaches all five.
	/// </summary>
	enum FbButton{
		Login,
		Share,
		Event0,
		Event1,	
		Event2	
	}
	/// <summary>
	/// Set once in initFb and read by every Fb handler; null until Awake has run.
	/// </summary>
	MadSocialInterface _fbMgr;
	Dictionary<FbButton, Button> _btnFb;

	/// <summary>
	/// Keys of _btnGpg; every key is filled by initGpgUi.
	/// </summary>
	enum GpgButton{
		Login,
		ShowAchievement,
		ShowLeaderboard,
		SendAchievement,
		SendLeaderboard
	};
	MadSocialInterface _gpgMgr;
	Dictionary<GpgButton, Button> _btnGpg;
	
	/// <summary>
	/// Keys of _btnIOSGC; every key is filled by initIOSGCUi.
	/// </summary>
	enum IOSGCButton{
		Login,
		ShowAchievement,
		ShowLeaderboard,
		SendAchievement,
		SendLeaderboard
	};
	MadSocialInterface _iosGcMgr;
	Dictionary<IOSGCButton, Button> _btnIOSGC;

	// Use this for initialization
	void Awake () {
		init();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void init(){
		
		initFb();
		initGpg();
		initIOSGC();
		initBtnBack();
	}

	private void initBtnBack(){
		string buttonName = "btnBack";
		// Transform.Find returns null when no child of that name exists, and GetComponent on it
		// then throws, so the scene must hold a child named btnBack.
		Transform trans = transform.Find(buttonName);
		Button btn = trans.GetComponent<Button>();
		btn.onClick.AddListener(onBack);
	}

	private void onBack(){
	}

#region FB

	private void initFb(){
		// The UI must be built first: the initialized callback calls setFbBtnEnable, which
		// iterates _btnFb and would throw on a null dictionary if the callback arrived before the
		// dictionary was made.
		initFbUi();

		// The as cast yields null when the instance is not a MadFb, and the initialized call below
		// would then throw a NullReferenceException.
		_fbMgr = MadFb.instance as MadFb;
		
		_fbMgr.initialized(onFbInitializedResult);

	}
	
	/// <summary>
	/// On false every Fb button stays disabled, including Login, so the whole panel remains
	/// unusable.
	/// </summary>
	private void onFbInitializedResult(bool success){
		Debug.Log("onFbInitializedResult : " + success);
		setFbBtnEnable(success);
	}

	/// <summary>
	/// Each button is found by a path relative to this object (panel name, slash, button name); a
	/// missing child makes Find return null and the GetComponent call throw. Listeners are added
	/// only here, so running this twice would fire each handler twice per tap.
	/// </summary>
	private void initFbUi(){
		_btnFb = new Dictionary<FbButton, Button>();
		string path = "FbPanel/FbLogin";
		Transform trans = this.transform.Find(path);
		_btnFb[FbButton.Login] = trans.GetComponent<Button>();
		_btnFb[FbButton.Login].onClick.AddListener(onFbLogin);
		_btnFb[FbButton.Login].interactable = false;
		
		path = "FbPanel/FbShare";
		trans = this.transform.Find(path);
		_btnFb[FbButton.Share] = trans.GetComponent<Button>();
		_btnFb[FbButton.Share].onClick.AddListener(onFbShare);
		_btnFb[FbButton.Share].interactable = false;
		
		path = "FbPanel/FbEvent0";
		trans = this.transform.Find(path);
		_btnFb[FbButton.Event0] = trans.GetComponent<Button>();
		_btnFb[FbButton.Event0].onClick.AddListener(onFbEvent0);
		_btnFb[FbButton.Event0].interactable = false;
		
		path = "FbPanel/FbEvent1";
		trans = this.transform.Find(path);
		_btnFb[FbButton.Event1] = trans.GetComponent<Button>();
		_btnFb[FbButton.Event1].onClick.AddListener(onFbEvent1);
		_btnFb[FbButton.Event1].interactable = false;
		
		path = "FbPanel/FbEvent2";
		trans = this.transform.Find(path);
		_btnFb[FbButton.Event2] = trans.GetComponent<Button>();
		_btnFb[FbButton.Event2].onClick.AddListener(onFbEvent2);
		_btnFb[FbButton.Event2].interactable = false;
	}
	
	// event handler.

	private void onFbLogin(){
		// Login is disabled right after the request to block repeated taps; onFbLoginResult
		// enables it again only when login fails.
		Debug.Log("onFbLogin");
		_fbMgr.login(onFbLoginResult);
		_btnFb[FbButton.Login].interactable = false;
	}
	
	private void onFbLoginResult(bool success){
		Debug.Log("onFbLoginResult : " + success);
		// User id, name and picture URL are read only after a successful login; on success the
		// Login button stays disabled.
		if(success){
			Debug.Log("onFbLoginResult userId : " + _fbMgr.getUserId());
			Debug.Log("onFbLoginResult userName : " + _fbMgr.getUserDisplayName());
			Debug.Log("onFbLoginResult userPictureUrl : " + _fbMgr.GetUserPictureUrl());
		}else{
			_btnFb[FbButton.Login].interactable = true;
		}
	}

	private void onFbShare(){
		// The share result is only logged; the Share button is never disabled, so repeated taps
		// send repeated requests.
		Debug.Log("onFbShare");
		_fbMgr.share("https://translate.google.co.kr", onFbSharedResult);
	}
	
	private void onFbSharedResult(bool success){
		Debug.Log("onFbSharedResult : " + success);
	}

	private void onFbEvent0(){
		// The three event buttons send fixed test values and pass no callback, so nothing reports
		// whether an event arrived.
		Debug.Log("onFbEvent0");
		_fbMgr.sendTutorailCompleteEvent(1234);
	}
	
	private void onFbEvent1(){
		Debug.Log("onFbEvent1");
		_fbMgr.sendLevelUpEvent("testCharacter", 99);
	}
	
	private void onFbEvent2(){
		Debug.Log("onFbEvent2");
		_fbMgr.sendPurchaseEvent(1000f, "KRW", "com.synorio.cartoon.item");
	}

	/// <summary>
	/// Toggles every button in the panel at once; only the initialized result calls it.
	/// </summary>
	private void setFbBtnEnable(bool enable){
		foreach(KeyValuePair<FbButton, Button> pair in _btnFb){
			pair.Value.interactable = enable;
		}
	}

#endregion

#region Gpg
	
	private void initGpg(){
		initGpgUi();
		
		_gpgMgr = MadGpg.instance as MadGpg;
		
		// Same order as initFb: panel first, so that onGpgInitializedResult has a dictionary to
		// walk.
		_gpgMgr.initialized(onGpgInitializedResult);
		
	}
	
	private void onGpgInitializedResult(bool success){
		// A false result leaves all five Gpg buttons disabled.
		Debug.Log("onGpgInitializedResult : " + success);
		setGpgBtnEnable(success);
	}
	
	private void initGpgUi(){
		_btnGpg = new Dictionary<GpgButton, Button>();
		string path = "GpgPanel/GpgLogin";
		Transform trans = this.transform.Find(path);
		_btnGpg[GpgButton.Login] = trans.GetComponent<Button>();
		_btnGpg[GpgButton.Login].onClick.AddListener(onGpgLogin);
		_btnGpg[GpgButton.Login].interactable = false;
		
		path = "GpgPanel/GpgShowAchievement";
		trans = this.transform.Find(path);
		_btnGpg[GpgButton.ShowAchievement] = trans.GetComponent<Button>();
		_btnGpg[GpgButton.ShowAchievement].onClick.AddListener(onGpgShowAchievement);
		_btnGpg[GpgButton.ShowAchievement].interactable = false;
		
		path = "GpgPanel/GpgShowLeaderBoard";
		trans = this.transform.Find(path);
		_btnGpg[GpgButton.ShowLeaderboard] = trans.GetComponent<Button>();
		_btnGpg[GpgButton.ShowLeaderboard].onClick.AddListener(onGpgShowLeaderboard);
		_btnGpg[GpgButton.ShowLeaderboard].interactable = false;
		
		path = "GpgPanel/GpgAchievementEvent";
		trans = this.transform.Find(path);
		_btnGpg[GpgButton.SendAchievement] = trans.GetComponent<Button>();
		_btnGpg[GpgButton.SendAchievement].onClick.AddListener(onGpgSendAchievement);
		_btnGpg[GpgButton.SendAchievement].interactable = false;
		
		path = "GpgPanel/GpgLeaderboardEvent";
		trans = this.transform.Find(path);
		_btnGpg[GpgButton.SendLeaderboard] = trans.GetComponent<Button>();
		_btnGpg[GpgButton.SendLeaderboard].onClick.AddListener(onGpgSendLeaderboard);
		_btnGpg[GpgButton.SendLeaderboard].interactable = false;
	}

	private void onGpgLogin(){
		Debug.Log ("onGpgLogin");
		_gpgMgr.login(onGpgLoginResult);
		_btnGpg[GpgButton.Login].interactable = false;
	}
	
	private void onGpgLoginResult(bool success){
		// Mirrors onFbLoginResult: success logs the user info, failure enables Login again for
		// another try.
		Debug.Log("onGpgLoginResult : " + success);
		if(success){
			Debug.Log("onGpgLoginResult userId : " + _gpgMgr.getUserId());
			Debug.Log("onGpgLoginResult userName : " + _gpgMgr.getUserDisplayName());
			Debug.Log("onGpgLoginResult userPictureUrl : " + _gpgMgr.GetUserPictureUrl());
		}else{
			_btnGpg[GpgButton.Login].interactable = true;
		}
	}
	
	private void onGpgShowAchievement(){
		Debug.Log("onGpgShowAchievement");
		_gpgMgr.showAchievementUi();
	}

	private void onGpgShowLeaderboard(){
		Debug.Log("onGpgShowLeaderboard");
		_gpgMgr.showLeaderboardUi();
	}

	private void onGpgSendAchievement(){
		Debug.Log("onGpgSendAchievement");
		// The button is disabled while the achievement request is pending;
		// onGpgSendAchievementCallback enables it again on either result, so a failed send can be
		// retried.
		_gpgMgr.sendAchievement("aaaaa", "sssss", 5, onGpgSendAchievementCallback);
		_btnGpg[GpgButton.SendAchievement].interactable = false;
	}

	private void onGpgSendAchievementCallback(bool success){
		Debug.Log("onGpgSendAchievementCallback : " + success);
		_btnGpg[GpgButton.SendAchievement].interactable = true;
	}
	
	private void onGpgSendLeaderboard(){
		Debug.Log("onGpgSendLeaderboard");
		_btnGpg[GpgButton.SendLeaderboard].interactable = false;
		_gpgMgr.sendLeaderboard("aaaaa", "sssss", 5, onGpgSendLeaderboardCallback);
	}
	
	private void onGpgSendLeaderboardCallback(bool success){
		Debug.Log("onGpgSendLeaderboardCallback : " + success);
		_btnGpg[GpgButton.SendLeaderboard].interactable = true;
	}
	
	/// <summary>
	/// Toggles every Gpg button at once, Login included.
	/// </summary>
	private void setGpgBtnEnable(bool enable){
		foreach(KeyValuePair<GpgButton, Button> pair in _btnGpg){
			pair.Value.interactable = enable;
		}
	}

#endregion
	
#region IOSGC

	private void initIOSGC(){
		initIOSGCUi();
		
		_iosGcMgr = MadIOSGC.instance as MadIOSGC;
		
		// Same order as the other panels, so onIOSGCInitializedResult can iterate _btnIOSGC.
		_iosGcMgr.initialized(onIOSGCInitializedResult);
		
	}
	
	private void onIOSGCInitializedResult(bool success){
		Debug.Log("onIOSGCInitializedResult : " + success);
		setIOSGCBtnEnable(success);
	}
	
	/// <summary>
	/// Same layout as the other panels, under IOSGCPanel; all five buttons start disabled until the
	/// initialized result arrives.
	/// </summary>
	private void initIOSGCUi(){
		_btnIOSGC = new Dictionary<IOSGCButton, Button>();
		string path = "IOSGCPanel/IOSGCLogin";
		Transform trans = this.transform.Find(path);
		_btnIOSGC[IOSGCButton.Login] = trans.GetComponent<Button>();
		_btnIOSGC[IOSGCButton.Login].onClick.AddListener(onIOSGCLogin);
		_btnIOSGC[IOSGCButton.Login].interactable = false;
		
		path = "IOSGCPanel/IOSGCShowAchievement";
		trans = this.transform.Find(path);
		_btnIOSGC[IOSGCButton.ShowAchievement] = trans.GetComponent<Button>();
		_btnIOSGC[IOSGCButton.ShowAchievement].onClick.AddListener(onIOSGCShowAchievement);
		_btnIOSGC[IOSGCButton.ShowAchievement].interactable = false;
		
		path = "IOSGCPanel/IOSGCShowLeaderBoard";
		trans = this.transform.Find(path);
		_btnIOSGC[IOSGCButton.ShowLeaderboard] = trans.GetComponent<Button>();
		_btnIOSGC[IOSGCButton.ShowLeaderboard].onClick.AddListener(onIOSGCShowLeaderboard);
		_btnIOSGC[IOSGCButton.ShowLeaderboard].interactable = false;
		
		path = "IOSGCPanel/IOSGCAchievementEvent";
		trans = this.transform.Find(path);
		_btnIOSGC[IOSGCButton.SendAchievement] = trans.GetComponent<Button>();
		_btnIOSGC[IOSGCButton.SendAchievement].onClick.AddListener(onIOSGCSendAchievement);
		_btnIOSGC[IOSGCButton.SendAchievement].interactable = false;
		
		path = "IOSGCPanel/IOSGCLeaderboardEvent";
		trans = this.transform.Find(path);; 
		_btnIOSGC[IOSGCButton.SendLeaderboard] = trans.GetComponent<Button>();
		_btnIOSGC[IOSGCButton.SendLeaderboard].onClick.AddListener(onIOSGCSendLeaderboard);
		_btnIOSGC[IOSGCButton.SendLeaderboard].interactable = false;
	}
	
	private void onIOSGCLogin(){
		Debug.Log ("onIOSGCLogin");
		// Login is disabled after the request; onIOSGCLoginResult enables it again only on
		// failure.
		_iosGcMgr.login(onIOSGCLoginResult);
		_btnIOSGC[IOSGCButton.Login].interactable = false;
	}
	
	private void onIOSGCLoginResult(bool success){
		Debug.Log("onIOSGCLoginResult : " + success);
		if(success){
			Debug.Log("onIOSGCLoginResult userId : " + _iosGcMgr.getUserId());
			Debug.Log("onIOSGCLoginResult userName : " + _iosGcMgr.getUserDisplayName());
			Debug.Log("onIOSGCLoginResult userPictureUrl : " + _iosGcMgr.GetUserPictureUrl());
		}else{
			_btnIOSGC[IOSGCButton.Login].interactable = true;
		}
	}
	
	private void onIOSGCShowAchievement(){
		Debug.Log("onIOSGCShowAchievement");
		_iosGcMgr.showAchievementUi();
	}
	
	private void onIOSGCShowLeaderboard(){
		Debug.Log("onIOSGCShowLeaderboard");
		_iosGcMgr.showLeaderboardUi();
	}
	
	private void onIOSGCSendAchievement(){
		Debug.Log("onIOSGCSendAchievement");
		// The send-achievement button stays disabled until onIOSGCSendAchievementCallback runs.
		_iosGcMgr.sendAchievement("aaaaa", "sssss", 5, onIOSGCSendAchievementCallback);
		_btnIOSGC[IOSGCButton.SendAchievement].interactable = false;
	}
	
	private void onIOSGCSendAchievementCallback(bool success){
		Debug.Log("onIOSGCSendAchievementCallback : " + success);
		// The button is enabled again on both outcomes.
		_btnIOSGC[IOSGCButton.SendAchievement].interactable = true;
	}
	
	private void onIOSGCSendLeaderboard(){
		Debug.Log("onIOSGCSendLeaderboard");
		_btnIOSGC[IOSGCButton.SendLeaderboard].interactable = false;
		_iosGcMgr.sendLeaderboard("aaaaa", "sssss", 5, onIOSGCSendLeaderboardCallback);
	}
	
	private void onIOSGCSendLeaderboardCallback(bool success){
		Debug.Log("onIOSGCSendLeaderboardCallback : " + success);
		_btnIOSGC[IOSGCButton.SendLeaderboard].interactable = true;
	}
	
	/// <summary>
	/// Toggles every IOSGC button at once; a false initialized result leaves them all off.
	/// </summary>
	private void setIOSGCBtnEnable(bool enable){
		foreach(KeyValuePair<IOSGCButton, Button> pair in _btnIOSGC){
			pair.Value.interactable = enable;
		}
	}
	
#endregion
}
