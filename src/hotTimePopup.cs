/*
 * The popup telling of jewels received: hot time, a cross promotion reward, a server mail (with
 * its message).
 */
using UnityEngine;

public class hotTimePopup : MonoBehaviour
{
	public static hotTimePopup instance;
	public UILabel MessageLabel;
	public UILabel JewelLabel;

	public void Awake()
	{
		instance = this;
		gameObject.SetActive(false);
	}

	public void hotTimeJewelCount(int nJewel)
	{
		ShowPopup(string.Empty, nJewel);
	}

	public void promotionPopup(int nJewel)
	{
		ShowPopup(string.Empty, nJewel);
	}

	public void mailPopup(int nCash, string sMessage)
	{
		ShowPopup(sMessage, nCash);
	}

	void ShowPopup(string sMessage, int nJewel)
	{
		MessageLabel.text = sMessage;
		JewelLabel.text = "X " + nJewel;
		gameObject.SetActive(true);
	}

	public void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
