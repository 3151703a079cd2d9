/*
 * Drives the game's home and settings panel. Awake records the instance and starts Init. Init
 * waits until DataManager exists and reports bReady, fills the menu labels from the language
 * tables, and then paints the potion toggles. Once SoundManager is also ready, it paints the sound
 * toggles from the saved flags. Click handlers flip flags on DataManager and persist each one
 * through SaveData under a key equal to the field name, then recolor the matching sprite. Language
 * buttons save the choice with ES2 and open a restart box, whose confirm button hands off to
 * DataManager.RestartAppForAOS.
 */
using UnityEngine;
using System.Collections;

public class HomePage : MonoBehaviour {
	/// <summary>
	/// Points at the last HomePage whose Awake ran; null before any has woken.
	/// </summary>
	public static HomePage instance = null;
	public GameObject HomePagePanel;

	public GameObject parent;
	/// <summary>
	/// Children of parent in hierarchy order, captured in Init. Indices 0 to 8 and 10 receive
	/// labels, so parent needs at least 11 children or Init throws IndexOutOfRangeException.
	/// </summary>
	private GameObject[] arObject;

	public GameObject CouponObj;
	public GameObject CreditObj;

	public GameObject PotionSettingObj;
	public UISprite RedPotionSprite;
	public UISprite BluePotionSprite;
	public UISprite YellowPotionSprite;

	public GameObject MainBGObj;
	public GameObject SoundObj;

	public GameObject LanguageBtn;
	public GameObject RestartBox;

	public GameObject CouponBtn;
	public GameObject NaverCafeBtn;
	
	public UILabel RestartText;
	public UILabel RestartCloseText;

	public UILabel verText;
	public UILabel userIdText;

	public void Awake()
	{
		instance = this;
		CouponBtn.SetActive(true);
		// Init waits across frames for other managers, so Awake returns at once and labels fill in
		// later.
		StartCoroutine (Init ());
	}

	public void OnClickHomeBtn()
	{
		// The community button is shown only for Korean and hidden for every other language,
		// rechecked each time the panel opens.
		if (DataManager.Instance.languageType == DataManager.ELANGUAGE.E_KOR) {
			NaverCafeBtn.SetActive(true);
		} else {
			NaverCafeBtn.SetActive (false);
		}

		HomePagePanel.SetActive (true);
		// Example: clientVer "1.2" with clientVerNum 12 shows as "ver : 1.2(12)".
		verText.text = "ver : " + globalVal.clientVer + "(" + globalVal.clientVerNum + ")";

		string gpgUserId = string.Empty;

		// The id is read from NuclickerSocial on every open rather than cached.
		gpgUserId = NuclickerSocial.instance.getGpgUserId ();

		userIdText.text = "id : " + gpgUserId;
	}

	public void OnClickCloseBtn()
	{
		// An interstitial ad is requested on every close, before the panel hides.
		AdMobManager.instance.ShowInterstitialAd ();
		HomePagePanel.SetActive (false);
	}

	public void OnClickCafeBtn()
	{
		Application.OpenURL ("http://cafe.naver.com/examplecafe");
	}

	public void OnClickMarket()
	{
		Application.OpenURL (globalVal.reviewUrl);
	}

	public void OnClickCreditBtn()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID"); 
	}

	public void OnClickCloseReditBtn()
	{
		CreditObj.gameObject.SetActive (false);
	}

	public void OnClickDevelopCoupon()
	{
		CouponObj.gameObject.SetActive (true);
	}

	public void OnClickFaceBookBtn()
	{
		Application.OpenURL ("https://www.facebook.com/examplestudio/"); 
	}

	public void OnClickPotionSettingBtn()
	{
		PotionSettingObj.SetActive (true);
	}

	public void OnClickClosePotionSettingBtn()
	{
		PotionSettingObj.SetActive (false);
	}

	public void OnClickPrivacyBtn()
	{
		if (DataManager.Instance.languageType == DataManager.ELANGUAGE.E_KOR) {
			// Korean gets the Korean privacy page; every other language gets the English one.
			Application.OpenURL ("https://s3.ap-northeast-2.amazonaws.com/examplestudio/privacy_kr.html");
		} else {
			Application.OpenURL ("https://s3.ap-northeast-2.amazonaws.com/examplestudio/privacy_en.html");
		}
	}

	public void OnClickRedPotionBtn()
	{
		// Toggle, persist, then recolor: the saved value is the new state, so memory and storage
		// agree after each click. White means auto use is on and black means off, the same mapping
		// PotionInit applies at startup.
		DataManager.Instance.bRedPotionAutoState = !DataManager.Instance.bRedPotionAutoState;
		DataManager.Instance.SaveData(DataManager.Instance.bRedPotionAutoState, "bRedPotionAutoState");

		if (DataManager.Instance.bRedPotionAutoState) {
			RedPotionSprite.color = Color.white;
		} else {
			RedPotionSprite.color = Color.black;
		}
	}

	public void OnClickBluePotionBtn()
	{
		// Same toggle, save and recolor sequence as the red potion, for the blue flag.
		DataManager.Instance.bBluePotionAutoState = !DataManager.Instance.bBluePotionAutoState;
		DataManager.Instance.SaveData(DataManager.Instance.bBluePotionAutoState, "bBluePotionAutoState");

		if (DataManager.Instance.bBluePotionAutoState) {
			BluePotionSprite.color = Color.white;
		} else {
			BluePotionSprite.color = Color.black;
		}
	}

	public void OnClickYellowPotionBtn()
	{
		// Same sequence again for the yellow flag and sprite.
		DataManager.Instance.bYellowPotionAutoState = !DataManager.Instance.bYellowPotionAutoState;
		DataManager.Instance.SaveData (DataManager.Instance.bYellowPotionAutoState, "bYellowPotionAutoState");

		if (DataManager.Instance.bYellowPotionAutoState) {
			YellowPotionSprite.color = Color.white;
		} else {
			YellowPotionSprite.color = Color.black;
		}
	}

	public void OnClickLanguageBtn()
	{
		LanguageBtn.SetActive (true);
	}

	public void OnClickLanguageCloseBtn()
	{
		LanguageBtn.SetActive (false);
	}

	public void OnClcikKorea()
	{
		DataManager.Instance.languageType = DataManager.ELANGUAGE.E_KOR;
		// The language is written straight through ES2 under the languageType tag, not through
		// SaveData. Labels already filled by Init are not touched here; only the restart box texts
		// are looked up, after languageType changes.
		ES2.Save (DataManager.Instance.languageType, "File.txt?tag=languageType");

		RestartText.text = DataManager.Instance.GetLanguage (DataManager.NOTICE_LANGUAGE_DICTIONARY_TABLE.RESTART_SYSEM_TEXT);
		RestartCloseText.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.CANCEL);

		RestartBox.SetActive (true);
	}

	public void OnClcikEnglish()
	{
		DataManager.Instance.languageType = DataManager.ELANGUAGE.E_ENG;
		// Same steps as OnClcikKorea with the English value.
		ES2.Save (DataManager.Instance.languageType, "File.txt?tag=languageType");

		RestartText.text = DataManager.Instance.GetLanguage (DataManager.NOTICE_LANGUAGE_DICTIONARY_TABLE.RESTART_SYSEM_TEXT);
		RestartCloseText.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.CANCEL);

		RestartBox.SetActive (true);
	}


	public void OnClcikJap()
	{
		DataManager.Instance.languageType = DataManager.ELANGUAGE.E_JP;
		// Same steps as OnClcikKorea with the Japanese value.
		ES2.Save (DataManager.Instance.languageType, "File.txt?tag=languageType");

		RestartText.text = DataManager.Instance.GetLanguage (DataManager.NOTICE_LANGUAGE_DICTIONARY_TABLE.RESTART_SYSEM_TEXT);
		RestartCloseText.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.CANCEL);

		RestartBox.SetActive (true);
	}

	public void OnClcikCN()
	{
		DataManager.Instance.languageType = DataManager.ELANGUAGE.E_CN;
		// Same steps as OnClcikKorea with the E_CN value.
		ES2.Save (DataManager.Instance.languageType, "File.txt?tag=languageType");

		RestartText.text = DataManager.Instance.GetLanguage (DataManager.NOTICE_LANGUAGE_DICTIONARY_TABLE.RESTART_SYSEM_TEXT);
		RestartCloseText.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.CANCEL);

		RestartBox.SetActive (true);
	}

	public void OnClcikTW()
	{
		DataManager.Instance.languageType = DataManager.ELANGUAGE.E_TW;
		// Same steps as OnClcikKorea with the E_TW value.
		ES2.Save (DataManager.Instance.languageType, "File.txt?tag=languageType");

		RestartText.text = DataManager.Instance.GetLanguage (DataManager.NOTICE_LANGUAGE_DICTIONARY_TABLE.RESTART_SYSEM_TEXT);
		RestartCloseText.text = DataManager.Instance.GetLanguage (DataManager.COMMON_LANGUAGE_DICTIONARY_TABLE.CANCEL);

		RestartBox.SetActive (true);
	}

	public void OnClickCloseRestartBox()
	{
		RestartBox.SetActive (false);
	}

	public void OnClickReStartBtn()
	{
		// The restart itself is delegated entirely to DataManager.
		DataManager.Instance.RestartAppForAOS ();
	}
		
	/// <summary>
	/// Hides the OK and close controls, then ticks once per second, rewriting the label with the
	/// remaining count, and calls gameQuit when it reaches zero. Example: end starts at 6, the
	/// first tick shows (5) and the sixth shows (0) and breaks, about six seconds in all. Find
	/// returns null if a path is missing, and the following calls then throw.
	/// </summary>
	IEnumerator reStartAA()
	{
		Transform LabelTr = RestartBox.transform.Find ("Sprite/Label");
		Transform OkBtnTr = RestartBox.transform.Find ("Sprite/OkBtn");
		Transform CloseTr = RestartBox.transform.Find ("Close");

		OkBtnTr.gameObject.SetActive (false);
		CloseTr.gameObject.SetActive (false);

		UILabel lab = LabelTr.GetComponent<UILabel> ();
		int end = 6;
		while(true)
		{
			end -= 1;
			yield return new WaitForSeconds(1.0f);
			lab.text = string.Format("{0}\n({1})", DataManager.Instance.GetLanguage(DataManager.NOTICE_LANGUAGE_DICTIONARY_TABLE.RESTART_GAME_TTEXT), end);

			if (end == 0) 
			{
				Debug.Log ("test!!!!!reStartCC end");
				break;
			}
		}
		gameQuit ();
	}

	public void gameQuit()
	{
		Debug.Log ("test!!!!! gameQuit");
		// Exit goes through GameManager.IosAppExit rather than Application.Quit.
		GameManager.Instance.IosAppExit ();
	}

	/// <summary>
	/// Only paints the sprites from the stored flags; unlike the click handlers, it saves nothing.
	/// </summary>
	private void PotionInit()
	{
		if (DataManager.Instance.bRedPotionAutoState) {
			RedPotionSprite.color = Color.white;
		} else {
			RedPotionSprite.color = Color.black;
		}

		if (DataManager.Instance.bBluePotionAutoState) {
			BluePotionSprite.color = Color.white;
		} else {
			BluePotionSprite.color = Color.black;
		}

		if (DataManager.Instance.bYellowPotionAutoState) {
			YellowPotionSprite.color = Color.white;
		} else {
			YellowPotionSprite.color = Color.black;
		}
	}

	/// <summary>
	/// Child index 1 of each toggle object holds the indicator sprite. A flag that is off mutes its
	/// channel; a flag that is on sends no unmute, leaving SoundManager as it is.
	/// </summary>
	private void SoundInit()
	{
		if (DataManager.Instance.bMainBG) 
		{
			MainBGObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.white;
		}
		else {
			MainBGObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.gray;
			SoundManager.instance.MuteAudioBg(true);
		}
		if (DataManager.Instance.bAudioSound) {
			SoundObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.white;
		} else {
			SoundObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.gray;
			SoundManager.instance.MuteAudioSound(true);
		}
	}

	public void OnClickMainBG()
	{
		// Unlike the potion toggles, the sound toggles also mute or unmute SoundManager at once,
		// and they use gray rather than black for off.
		DataManager.Instance.bMainBG = !DataManager.Instance.bMainBG;
		DataManager.Instance.SaveData (DataManager.Instance.bMainBG, "bMainBG");

		if (DataManager.Instance.bMainBG) 
		{
			SoundManager.instance.MuteAudioBg(false);
			MainBGObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.white;
		} 
		else
		{
			SoundManager.instance.MuteAudioBg(true);
			MainBGObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.gray;
		}
	}

	public void OnClickSound()
	{
		DataManager.Instance.bAudioSound = !DataManager.Instance.bAudioSound;
		DataManager.Instance.SaveData (DataManager.Instance.bAudioSound, "bAudioSound");

		if (DataManager.Instance.bAudioSound) 
		{
			SoundManager.instance.MuteAudioSound(false);
			SoundObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.white;
		}
		else 
		{
			SoundManager.instance.MuteAudioSound(true);
			SoundObj.transform.GetChild (1).GetComponent<UISprite> ().color = Color.gray;
		}
	}

	/// <summary>
	/// Polls every frame until DataManager exists and is ready, because all labels and flags come
	/// from it. SoundManager gets its own wait before SoundInit, which calls into it.
	/// </summary>
	private IEnumerator Init()
	{
		while (!DataManager.Instance) yield return new WaitForEndOfFrame();
		while (!DataManager.Instance.bReady) yield return new WaitForEndOfFrame();

		arObject = new GameObject[parent.transform.childCount];
		for (int i = 0; i < parent.transform.childCount; i++) {
			arObject [i] = parent.transform.GetChild (i).gameObject;
		}

		// Child order is fixed: children 0 to 6 take MENU_186 to MENU_192, children 7 and 8 take
		// MENU_184 and MENU_185, and child 9 keeps its scene text.
		arObject[0].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_186_EDIT);
		arObject[1].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_187_EDIT);
		arObject[2].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_188_EDIT);
		arObject[3].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_189_EDIT);
		arObject[4].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_190_EDIT);
		arObject[5].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_191_EDIT);
		arObject[6].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_192_EDIT);
		arObject[7].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_184_EDIT);
		arObject[8].GetComponentInChildren<UILabel> ().text = DataManager.Instance.GetLanguage (DataManager.MENU_DICTIONARY_TABLE.MENU_185_EDIT);

		if (DataManager.Instance.languageType == DataManager.ELANGUAGE.E_KOR) {
			// The privacy label is hardcoded: Korean text for Korean, English for every other
			// language.
			arObject [10].GetComponentInChildren<UILabel> ().text = "개인정보취급방침";
		} else {
			arObject [10].GetComponentInChildren<UILabel> ().text = "User's Privacy";
		}
		while (!DataManager.Instance.bReady) yield return new WaitForSeconds(0.2f);

		PotionInit ();

		while (!SoundManager.instance) yield return new WaitForSeconds(0.2f);
		while (!SoundManager.instance.bReady) yield return new WaitForSeconds(0.2f);

		SoundInit ();

		yield return null;
	}
}
