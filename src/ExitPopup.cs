/*
 * Exit confirmation popup: Awake fills its three labels from language entries 252 to 254, and the
 * buttons quit the application, hide the popup or open an external link.
 */
using UnityEngine;

public class ExitPopup : MonoBehaviour {

	public UILabel ContentLabel;
	public UILabel YesLabel;
	public UILabel NoLabel;
	// Use this for initialization
	public void Awake()
	{
		ContentLabel.text = DataManager.Instance.GetLanguage(252);
		YesLabel.text = DataManager.Instance.GetLanguage(253);
		NoLabel.text = DataManager.Instance.GetLanguage(254);
	}

	public void OnClickClose()
	{
		Application.Quit();
	}
	
	public void OnClickCancle()
	{
		gameObject.SetActive(false);
	}

	//외부 링크 오픈
	public void OnClickMoreGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}
}
