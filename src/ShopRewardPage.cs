/*
 * Reward popup that shows an icon and a count after a shop purchase. Awake publishes the component
 * through the static instance and starts Init, which waits for DataManager, fills the fixed
 * labels, hides the panel and sets its position. The two click handlers pick the title, icon and
 * count from an index and then show the panel. Closing, by button or Escape, calls
 * BlindSetting(false) and hides the panel again.
 */
using UnityEngine;
using System.Collections;

public class ShopRewardPage : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to whichever ShopRewardPage woke last.
	/// </summary>
	public static ShopRewardPage instance;
	public UILabel TitleLabel;
	public UILabel JewelCountLabel;
	public UILabel CloseLabel;
	public UITexture texture;

	void Awake () {
		instance = this;
		StartCoroutine (Init ());
	}

	IEnumerator Init()
	{
		// Checks again at the end of each frame until DataManager exists, so the GetLanguage calls
		// below do not run against a missing singleton.
		while (!DataManager.Instance)
		{
			yield return new WaitForEndOfFrame ();
		}

		TitleLabel.text = DataManager.Instance.GetLanguage(320);
		CloseLabel.text = DataManager.Instance.GetLanguage(214);

		// The panel starts hidden; only the two click handlers show it.
		this.gameObject.SetActive (false);

		transform.localPosition = new Vector3(0,-33,0);

		yield return null;
	}

	public void OnClickShopJewelRewardPageBtn (int nIndex)
	{
		// The default title is restored on every call because cases 7 and 8 replace it; without
		// this, a later index from 1 to 6 would keep their title.
		TitleLabel.text = DataManager.Instance.GetLanguage(320);
		texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[0].texture;

		// An index outside 1–8 leaves the count label showing its previous text, but the panel
		// still opens.
		switch(nIndex)
		{
		case 1:
			JewelCountLabel.text = "X 100";
			break;
		case 2:
			JewelCountLabel.text = "X 550";
			break;
		case 3:
			JewelCountLabel.text = "X 1,200";
			break;
		case 4:
			JewelCountLabel.text = "X 3,900";
			break;
		case 5:
			JewelCountLabel.text = "X 7,000";
			break;
		case 6:
			JewelCountLabel.text = "X 20,000";
			break;
		case 7:

			TitleLabel.text = DataManager.Instance.GetLanguage(317);
			JewelCountLabel.text = "X 200";
			break;
		case 8:
			TitleLabel.text = DataManager.Instance.GetLanguage(424);

			JewelCountLabel.text = "X 1000";
			break;
		}

		this.gameObject.SetActive (true);
	}

	public void OnClickShopPotionRewardPageBtn (int nIndex)
	{
		// Paired with BlindSetting(false) in OnClickDisactivePageBtn.
		DataManager.Instance.BlindSetting (true);

		TitleLabel.text = DataManager.Instance.GetLanguage(320);
		texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[0].texture;

		// Indices 1–3 and 4–6 both cycle through sprites 1, 2 and 3 and differ only in the count;
		// for example, index 5 shows sprite 2 with "X 12".
		switch(nIndex)
		{
		case 1:
			texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[1].texture;
			JewelCountLabel.text = "X 1";
			break;
		case 2:
			texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[2].texture;
			JewelCountLabel.text = "X 1";
			break;
		case 3:
			texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[3].texture;
			JewelCountLabel.text = "X 1";
			break;
		case 4:
			texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[1].texture;
			JewelCountLabel.text = "X 12";
			break;
		case 5:
			texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[2].texture;
			JewelCountLabel.text = "X 12";
			break;
		case 6:
			texture.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[3].texture;
			JewelCountLabel.text = "X 12";
			break;
		}

		this.gameObject.SetActive (true);
	}

	void Update () 
	{
		// Escape acts like the close button.
		if (Input.GetKeyDown (KeyCode.Escape) && this.gameObject.activeSelf) 
		{
			OnClickDisactivePageBtn ();
		}
	}

	public void OnClickDisactivePageBtn ()
	{
		DataManager.Instance.BlindSetting (false);
		this.gameObject.SetActive (false);
	}
}
