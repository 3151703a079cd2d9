/*
 * Shows a yes/no popup and reports the player's choice to a callback supplied by the caller, then
 * removes the popup. create instantiates the prefab and copies the title, text and callback onto
 * it. It then runs init, which must look up the child widgets before it writes the text and adds
 * the button listeners.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TwoButtonPopup : MonoBehaviour
{
	private Text _uiText;
	private Button _btnNo;
	private Button _btnYes;

	public delegate void SelectResult(bool yes);
	public SelectResult _delegate = null;

	public string _title = "Title";
	public string _text = "Test";

	/// <summary>
	/// Returns the new GameObject. The prefab must carry a TwoButtonPopup and the child paths that
	/// findChildContents looks up.
	/// </summary>
	public static GameObject create(string title, string text, SelectResult reseult)
	{
		GameObject prefab = Resources.Load("Prefabs/MadPlugin/TwoButtonPopup") as GameObject;
		GameObject obj = GameObject.Instantiate(prefab);

		TwoButtonPopup dialog = obj.GetComponent<TwoButtonPopup>();
		dialog._title = title;
		dialog._text = text;
		dialog._delegate = reseult;

		dialog.init();

		return obj;
	}

	private void findChildContents()
	{
		var pathText = 	"Panel/ContentsText";
		var pathNo = 	"Panel/Buttons/BtnNo";
		var pathYes = 	"Panel/Buttons/BtnYes";

		var trsText = transform.Find(pathText);
		this._uiText = trsText.GetComponent<Text>();

		var trsBtnNo = transform.Find(pathNo);
		this._btnNo = trsBtnNo.GetComponent<Button>();

		var trsBtnYes = transform.Find(pathYes);
		this._btnYes = trsBtnYes.GetComponent<Button>();
	}

	private void init()
	{
		this.findChildContents();
		this.setContentsText(this._title, this._text);
		this.setContentsBtn();
	}

	private void setContentsText(string title, string text)
	{
		// Puts the title and text straight into "<b>{0}</b>\n{1}", so title "Quit" and text
		// "Sure?" give "<b>Quit</b>\nSure?", whatever words either holds.
		this._uiText.text = string.Format("<b>{0}</b>\n{1}", 
                                          new string[]{title, text});
	}

	private void setContentsBtn()
	{
		// While _delegate is null, neither button does anything and the popup stays open.
		this._btnNo.onClick.AddListener(() => {
			if(this._delegate != null)
			{
				this._delegate(false);
				Destroy(this.gameObject);
			}
		});
		this._btnYes.onClick.AddListener(() => {
			if(this._delegate != null)
			{
				this._delegate(true);
				Destroy(this.gameObject);
			}
		});
	}
}
