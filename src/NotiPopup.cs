/*
 * Shows a notice popup by instantiating a prefab, writing a bold title above the body text, and,
 * when Yes is pressed, running the caller's callback once and destroying the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotiPopup : MonoBehaviour {

	Text _uiText;
	Button _btnNo;
	Button _btnYes;

	public string _title = "Title";
	public string _text = "Test";

	public PopupClosed _delegate;

	public delegate void PopupClosed();

	public static GameObject create(string title, string text, PopupClosed reseult) {

		GameObject go = Resources.Load ("Prefabs/MadPlugin/NotiPopup") as GameObject;
		GameObject obj = Instantiate<GameObject>(go);
		NotiPopup script = obj.GetComponent<NotiPopup>();
		script._title = title;
		script._text = text;
		script._delegate = reseult;
		script.init ();
		return obj;
	}

	void findChildContents() {

		string textPath = "Panel/ContentsText";
		string yPath = "Panel/Buttons/BtnYes";
		Transform tX = transform.Find (textPath);
		_uiText = tX.GetComponent<Text>();
		Transform tY = transform.Find (yPath);
		_btnYes = tY.GetComponent<Button>();
	}

	void init() {

		findChildContents ();
		setContentsText(_title, _text);
		setContentsBtn();
	}


	void setContentsText(string title, string text) {

		// For example, title "Hi" and text "Done" become "<b>Hi</b>", a newline, then "Done".
		string str = "<b>{0}</b>\n{1}";
		_uiText.text = string.Format (str, title, text);
	}

	void setContentsBtn() {

		_btnYes.onClick.AddListener (delegate() {
			// With no callback set, clicking Yes does nothing and the popup stays open.
			if(_delegate != null) {
				_delegate();
				_delegate = null;
				Destroy(this.gameObject);
			}
		});
	}
}
