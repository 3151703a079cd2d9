/*
 * Drives a collection page of character skins and punches built from UITexture, UILabel and
 * UIButton widgets. It reads catalogue rows, ownership flags and language strings from DataManager
 * and sprites from SpriteManager. Awake registers the singleton and sizes one array per grid
 * parent. The Init coroutine then waits until both managers report ready, labels the page and
 * fills each grid, tagging every button with its 1-based skin or punch number. UpdateSkinPiece
 * renders one skin's details and remembers it in nTempSkinIndex; the equip handlers copy that
 * skin's stat row into DataManager's bonus fields, save the choice and start a timed attack-rate
 * bonus for skins 43 and 48.
 */
using UnityEngine;
using System.Collections;

public class IllustratedBook : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this page without holding a reference; if more than
	/// one instance wakes, the last one assigned wins.
	/// </summary>
	public static IllustratedBook instance;

	/// <summary>
	/// Root object of the page; OnClickIllustratedBookBtn shows it and OnClickCloseBtn hides it.
	/// </summary>
	public GameObject IllustratedBookPage;

	public GameObject skin1;
	public GameObject skin2;
	public GameObject skin3;
	public GameObject skin4;
	public GameObject skin5;
	public GameObject skin6;
	public GameObject skin7;
	public GameObject skin8;
	public GameObject skin9;
	public GameObject skin10;

	//Punch
	public GameObject PunchParent;
	/// <summary>
	/// Punch slots in PunchParent's child order. Slot i holds punch number i + 1, so every method
	/// here that takes a punch number subtracts one before indexing.
	/// </summary>
	GameObject[] arPunch;


	//Skin
	public GameObject SkinNoviceParent;
	/// <summary>
	/// Each parent's children become one grid. The first child gets the tier's base skin number
	/// (Novice 1, Usable 11, Rare 21, Unique 31, Legend 41), and later children count up from it.
	/// </summary>
	public GameObject SkinUsableParent;
	public GameObject SkinRareParent;
	public GameObject SkinUniqueParent;
	public GameObject SkinLegendParent;
	/// <summary>
	/// The Add ranges do not follow field order: Init and UpdateSkinData give SkinAddParent2 skins
	/// from 51, SkinAddParent3 from 61, SkinAddParent1 from 71, SkinAddParent4 from 81 and
	/// SkinAddParent5 from 91.
	/// </summary>
	public GameObject SkinAddParent1;
	public GameObject SkinAddParent2;
	public GameObject SkinAddParent3;
	public GameObject SkinAddParent4;
	public GameObject SkinAddParent5;
	/// <summary>
	/// Piece indicators for the previewed skin. UpdateSkinPiece shows one to three of them
	/// depending on the skin number and lights as many as the player's piece count for that skin.
	/// </summary>
	public GameObject[] SkinPieceBox;
	/// <summary>
	/// Per-tier slot arrays, sized in Awake from the matching parent's child count and filled with
	/// those children by Init and again by UpdateSkinData.
	/// </summary>
	GameObject[] arNoviceSkin;
	GameObject[] arUsableSkin;
	GameObject[] arRareSkin;
	GameObject[] arUniqueSkin;
	GameObject[] arLegendSkin;
	GameObject[] arAddSkin1;
	GameObject[] arAddSkin2;
	GameObject[] arAddSkin3;
	GameObject[] arAddSkin4;
	GameObject[] arAddSkin5;
	//--------------------

	public UITexture SelectedSkinTexture;
	public UILabel SkinNameLabel;
	public UILabel SkinStateLabel;
	public UILabel SkinEffectLabel;

	/// <summary>
	/// Four effect lines that UpdateSkinPiece fills in order, with each nonzero stat taking the
	/// next free line.
	/// </summary>
	public UILabel SkinEffectLabel1;
	public UILabel SkinEffectLabel2;
	public UILabel SkinEffectLabel3;
	public UILabel SkinEffectLabel4;

	/// <summary>
	/// Enabled only while the previewed skin is owned. Its default colour turns green when that
	/// skin is the equipped one.
	/// </summary>
	public GameObject EquipBtn;
	/// <summary>
	/// Text of EquipBtn. OnClickEquipBtn writes the button's child UILabel directly rather than
	/// going through this field.
	/// </summary>
	public UILabel EquiptnLabel;

	/// <summary>
	/// Toggled by SetExclamationMarkState and hidden every time the page is opened.
	/// </summary>
	public GameObject ExclamationMark;


	//Localization
	public UILabel SkinPunchTitleLabel;
	/// <summary>
	/// Section titles, filled once by Init from the fixed language keys 482 to 492.
	/// </summary>
	public UILabel SkinPunchLabel;
	public UILabel SkinSkinLabel;
	public UILabel SkinNewSkinLabel;
	public UILabel SkinNoviceLabel;
	public UILabel SkinUsableLabel;
	public UILabel SkinRareLabel;
	public UILabel SkinUniqueLabel;
	public UILabel SkinLegendLabel;
	public UILabel SkinLegendSLabel;
	public UILabel SkinLegendSPlusLabel;
	public UILabel SkinRareALabel;
	//----------------------

	int nTempSkinIndex;

	/// <summary>
	/// Sizes every slot array from its parent's child count at this moment but leaves the entries
	/// null. Init fills them only after the managers are ready, so EnablePunchSkin,
	/// UpdateBtnSelected and UpdateSkinData need Init to have finished. A parent that gains
	/// children after Awake has more children than its array has room for.
	/// </summary>
	public void Awake()
	{
		instance = this;

		//Punch
		arPunch = new GameObject[PunchParent.transform.childCount];


		//Skin
		arNoviceSkin = new GameObject[SkinNoviceParent.transform.childCount];
		arUsableSkin = new GameObject[SkinUsableParent.transform.childCount];
		arRareSkin = new GameObject[SkinRareParent.transform.childCount];
		arUniqueSkin = new GameObject[SkinUniqueParent.transform.childCount];
		arLegendSkin = new GameObject[SkinLegendParent.transform.childCount];
		arAddSkin1 = new GameObject[SkinAddParent1.transform.childCount];
		arAddSkin2 = new GameObject[SkinAddParent2.transform.childCount];
		arAddSkin3 = new GameObject[SkinAddParent3.transform.childCount];
		arAddSkin4 = new GameObject[SkinAddParent4.transform.childCount];
		arAddSkin5 = new GameObject[SkinAddParent5.transform.childCount];
		//--------------------

		StartCoroutine(Init());
	}

	/// <summary>
	/// Unlocks one punch slot by its 1-based number. It restores full colour and enables the
	/// button, matching how Init draws punches at or below nMaxPunchIndex. nPunchSkinIndex is not
	/// touched here because Init already set it on every slot.
	/// </summary>
	public void EnablePunchSkin(int nIndex)
	{
		arPunch[nIndex - 1].GetComponentInChildren<UITexture>().color = new Color(1f, 1f, 1f);
		arPunch[nIndex - 1].GetComponentInChildren<UIButton>().isEnabled = true;
	}

	/// <summary>
	/// Renders the detail panel for skin nSkinIndex, which is used directly as the row index into
	/// characterSkinSheet and arSkin. The steps run in order: reset the four effect lines, show the
	/// sprite and name, set the equip button by ownership, list the nonzero stat bonuses, add a
	/// special line for skins 43 and 48, and finally set the piece boxes.
	/// </summary>
	public void UpdateSkinPiece(int nSkinIndex)
	{
		// Cleared first because only nonzero stats write a line. Without this, a skin with fewer
		// bonuses would keep text left over from the skin shown before it.
		SkinEffectLabel1.text = string.Empty;
		SkinEffectLabel2.text = string.Empty;
		SkinEffectLabel3.text = string.Empty;
		SkinEffectLabel4.text = string.Empty;

		// Uses the first sprite returned for the row's Skinname, the same lookup Init uses for the
		// grid icons.
		SelectedSkinTexture.mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Skinname)[0].texture;
		// Skin names come from language key nSkinIndex for skins up to 50 and from nSkinIndex +
		// 480 above that. For example, skin 12 reads key 12 and skin 51 reads key 531.
		if(nSkinIndex > 50)
		{
			SkinNameLabel.text = DataManager.Instance.GetLanguage(nSkinIndex + 480);
		}
		else
		{
			SkinNameLabel.text = DataManager.Instance.GetLanguage(nSkinIndex);
		}

		// Ownership flag for this skin. Only an owned skin becomes nTempSkinIndex, so previewing a
		// locked skin leaves the pending equip target on the last owned skin shown.
		if(DataManager.Instance.arSkin[nSkinIndex])
		{
			SelectedSkinTexture.color = Color.white;
			EquipBtn.GetComponentInChildren<UIButton>().isEnabled = true;
			// Compared against the equipped skin so the button shows the equipped text in green,
			// or the equip text in white for any other owned skin.
			if(nSkinIndex == DataManager.Instance.nCurrentCharacterSkinIndex)
			{
				EquiptnLabel.text = DataManager.Instance.GetLanguage(127);
				EquipBtn.GetComponentInChildren<UIButton>().defaultColor = Color.green;
			}
			else
			{
				EquiptnLabel.text = DataManager.Instance.GetLanguage(227);
				EquipBtn.GetComponentInChildren<UIButton>().defaultColor = Color.white;
			}
			// nTempSkinIndex is the pending target that OnClickEquipBtn applies.
			nTempSkinIndex = nSkinIndex;
		}
		else
		{
			// Locked skin: the preview is drawn black and the equip button is disabled, so it
			// cannot be pressed for this skin.
			SelectedSkinTexture.color = Color.black;
			EquiptnLabel.text = DataManager.Instance.GetLanguage(128);
			EquipBtn.GetComponentInChildren<UIButton>().isEnabled = false;
		}

		int nEffectCount = 0;
		//0
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Attackrate != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			// Percent-style entry: position number, stat name from the language table, the value
			// followed by %, then the suffix from key 130.
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(129), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Attackrate, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//1
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Attackspeed != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			// Attack speed prints its value without a percent sign, unlike attack rate.
			effectLabel.text = string.Format("{0}. {1} {2} {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(131), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Attackspeed, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//2
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Criticalchance != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(324), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Criticalchance, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//3
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Criticaldmgrat != "0")
		{
			// Criticaldmgrat is text, and this block is skipped only when it is exactly "0". The
			// text is split on space, comma, period, colon, tab or tilde, and the first two parts
			// print as low~high; for example, "150~200" gives "150" and "200". A nonzero value
			// that splits into fewer than two parts throws IndexOutOfRangeException on
			// splitWords[1].
			char[] splitChars = { ' ', ',', '.', ':', '\t', '~' };
			string criticaldmgrat = DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Criticaldmgrat;
			string[] splitWords = criticaldmgrat.Split(splitChars);

			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			// As the second effect this reads like "2. <key 133> 150~200% <key 130>".
			effectLabel.text = string.Format("{0}. {1} {2}~{3}% {4}", nEffectCount + 1, DataManager.Instance.GetLanguage(133), splitWords[0], splitWords[1], DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//4
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bunnotouch != 0)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			// Bunnotouch is compared with integer 0 and takes suffix key 137 instead of 130.
			effectLabel.text = string.Format("{0}. {1} {2} {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(134), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bunnotouch, DataManager.Instance.GetLanguage(137));
			nEffectCount++;
		}
		else
		{
		}
		//5
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bunnotime != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			// Bunnotime, like Bosstime below, prints without a percent sign and uses suffix key
			// 235.
			effectLabel.text = string.Format("{0}. {1} {2} {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(135), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bunnotime, DataManager.Instance.GetLanguage(235));
			nEffectCount++;
		}
		else
		{
		}
		//6
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Goldrate != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(136), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Goldrate, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//7
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Speedpotiontime != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			// Speedpotiontime, Bunnopotiontime, Droppotiontime and Allpotiontime all print with a
			// percent sign and suffix key 130.
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(138), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Speedpotiontime, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//8
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bunnopotiontime != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(139), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bunnopotiontime, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//9
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Droppotiontime != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(140), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Droppotiontime, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//10
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Allpotiontime != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			effectLabel.text = string.Format("{0}. {1} {2}% {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(141), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Allpotiontime, DataManager.Instance.GetLanguage(130));
			nEffectCount++;
		}
		else
		{
		}
		//11
		if(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bosstime != 0f)
		{
			UILabel effectLabel;
			if(nEffectCount == 0)
			{
				effectLabel = SkinEffectLabel1;
			}
			else if(nEffectCount == 1)
			{
				effectLabel = SkinEffectLabel2;
			}
			else if(nEffectCount == 2)
			{
				effectLabel = SkinEffectLabel3;
			}
			else
			{
				effectLabel = SkinEffectLabel4;
			}
			effectLabel.text = string.Format("{0}. {1} {2} {3}", nEffectCount + 1, DataManager.Instance.GetLanguage(142), DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Bosstime, DataManager.Instance.GetLanguage(235));
			nEffectCount++;
		}
		else
		{
		}
		//skin43, 48 별 특수효과
		if(nSkinIndex == 43)
		{
			SkinEffectLabel4.text = string.Format("4." + DataManager.Instance.GetLanguage(143));
		}
		if(nSkinIndex == 48)
		{
			SkinEffectLabel4.text = string.Format("4." + DataManager.Instance.GetLanguage(144));
		}


		// Piece boxes by skin number. Skins up to 10 show box 0, skins 11 to 20 show boxes 0 and
		// 1, and higher numbers show boxes 0 to 2. Boxes 3 and 4 are hidden in every branch, and
		// the two branches within each pair do the same work.
		if(nSkinIndex <= 5)
		{
			SkinPieceBox[0].SetActive(true);
			SkinPieceBox[1].SetActive(false);
			SkinPieceBox[2].SetActive(false);
			SkinPieceBox[3].SetActive(false);
			SkinPieceBox[4].SetActive(false);
			// All three boxes are darkened first, whether shown or hidden, and then the first
			// dicCharacterSkinPiece[nSkinIndex] boxes are lit. Example: skin 15 with 1 piece shows
			// boxes 0 and 1 with only box 0 lit; skin 30 with 3 pieces lights all three.
			for(int nI = 0; nI < 3; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(0f, 0f, 0f);
			}
			for(int nI = 0; nI < DataManager.Instance.dicCharacterSkinPiece[nSkinIndex]; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
			}
		}
		else if(nSkinIndex <= 10)
		{
			SkinPieceBox[0].SetActive(true);
			SkinPieceBox[1].SetActive(false);
			SkinPieceBox[2].SetActive(false);
			SkinPieceBox[3].SetActive(false);
			SkinPieceBox[4].SetActive(false);
			for(int nI = 0; nI < 3; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(0f, 0f, 0f);
			}
			for(int nI = 0; nI < DataManager.Instance.dicCharacterSkinPiece[nSkinIndex]; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
			}
		}
		else if(nSkinIndex <= 15)
		{
			SkinPieceBox[0].SetActive(true);
			SkinPieceBox[1].SetActive(true);
			SkinPieceBox[2].SetActive(false);
			SkinPieceBox[3].SetActive(false);
			SkinPieceBox[4].SetActive(false);
			for(int nI = 0; nI < 3; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(0f, 0f, 0f);
			}
			for(int nI = 0; nI < DataManager.Instance.dicCharacterSkinPiece[nSkinIndex]; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
			}
		}
		else if(nSkinIndex <= 20)
		{
			SkinPieceBox[0].SetActive(true);
			SkinPieceBox[1].SetActive(true);
			SkinPieceBox[2].SetActive(false);
			SkinPieceBox[3].SetActive(false);
			SkinPieceBox[4].SetActive(false);
			for(int nI = 0; nI < 3; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(0f, 0f, 0f);
			}
			for(int nI = 0; nI < DataManager.Instance.dicCharacterSkinPiece[nSkinIndex]; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			SkinPieceBox[0].SetActive(true);
			SkinPieceBox[1].SetActive(true);
			SkinPieceBox[2].SetActive(true);
			SkinPieceBox[3].SetActive(false);
			SkinPieceBox[4].SetActive(false);
			for(int nI = 0; nI < 3; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(0f, 0f, 0f);
			}
			for(int nI = 0; nI < DataManager.Instance.dicCharacterSkinPiece[nSkinIndex]; nI++)
			{
				SkinPieceBox[nI].transform.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Polls once per frame until SpriteManager exists and is ready, and then until DataManager is
	/// ready, because every step after the waits reads their sprites, sheets and flags. It then
	/// writes the page's fixed texts, fills the skin grids and the punch list, and ends.
	/// </summary>
	IEnumerator Init()
	{
		// The existence check comes before the readiness loop because that loop reads bReady
		// through SpriteManager.Instance.
		while(!SpriteManager.Instance)
        {
			yield return new WaitForEndOfFrame();
		}
        while(!SpriteManager.Instance.bReady)
        {
			yield return new WaitForEndOfFrame();
		}
		while(!DataManager.Instance.bReady)
        {
			yield return new WaitForEndOfFrame();
		}

		SkinStateLabel.text = DataManager.Instance.GetLanguage(125);
		SkinEffectLabel.text = DataManager.Instance.GetLanguage(126);
		// EquiptnLabel shows key 0 until UpdateSkinPiece first replaces it.
		EquiptnLabel.text = DataManager.Instance.GetLanguage(0);

		//Punch
		SkinPunchTitleLabel.text = DataManager.Instance.GetLanguage(482);
		SkinPunchLabel.text = DataManager.Instance.GetLanguage(483);
		//Skin
		SkinSkinLabel.text = DataManager.Instance.GetLanguage(484);
		SkinNewSkinLabel.text = DataManager.Instance.GetLanguage(485);
		SkinNoviceLabel.text = DataManager.Instance.GetLanguage(486);
		SkinUsableLabel.text = DataManager.Instance.GetLanguage(487);
		SkinRareLabel.text = DataManager.Instance.GetLanguage(488);
		SkinUniqueLabel.text = DataManager.Instance.GetLanguage(489);
		SkinLegendLabel.text = DataManager.Instance.GetLanguage(490);
		SkinLegendSLabel.text = DataManager.Instance.GetLanguage(491);
		SkinRareALabel.text = DataManager.Instance.GetLanguage(492);
		// The S+ title reuses key 491 with a plus sign appended rather than having a key of its
		// own.
		SkinLegendSPlusLabel.text = DataManager.Instance.GetLanguage(491) + "+";
		//-------------

		for(int nI = 0; nI < PunchParent.transform.childCount; nI++)
		{
			arPunch[nI] = PunchParent.transform.GetChild(nI).gameObject;
		}

		// Each tier loop stores the child, tags its CharacterSkinBtn with the skin number nI +
		// base, draws the sprite from the sheet row for that number and tints it by arSkin.
		// Example: the third Rare child (nI 2) becomes skin 23 and reads dataArray[23] and
		// arSkin[23]. Bases are ten apart, so a parent with more than ten children reaches into
		// the next tier's numbers.
		for(int nI = 0; nI < SkinNoviceParent.transform.childCount; nI++)
		{
			arNoviceSkin[nI] = SkinNoviceParent.transform.GetChild(nI).gameObject;
			arNoviceSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 1;
			// dataArray and arSkin must hold entries up to the highest skin number any grid
			// reaches. Grid numbering starts at 1, so row 0 is never drawn here.
			arNoviceSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 1].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 1])
			{
				arNoviceSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arNoviceSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinUsableParent.transform.childCount; nI++)
		{
			arUsableSkin[nI] = SkinUsableParent.transform.GetChild(nI).gameObject;
			arUsableSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 11;
			arUsableSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 11].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 11])
			{
				arUsableSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arUsableSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinRareParent.transform.childCount; nI++)
		{
			arRareSkin[nI] = SkinRareParent.transform.GetChild(nI).gameObject;
			arRareSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 21;
			arRareSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 21].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 21])
			{
				arRareSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arRareSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinUniqueParent.transform.childCount; nI++)
		{
			arUniqueSkin[nI] = SkinUniqueParent.transform.GetChild(nI).gameObject;
			arUniqueSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 31;
			arUniqueSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 31].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 31])
			{
				arUniqueSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arUniqueSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinLegendParent.transform.childCount; nI++)
		{
			arLegendSkin[nI] = SkinLegendParent.transform.GetChild(nI).gameObject;
			arLegendSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 41;
			arLegendSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 41].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 41])
			{
				arLegendSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arLegendSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		// Add grids are filled in the order 2, 3, 1, 4, 5 with bases 51, 61, 71, 81 and 91, so a
		// field's number does not match its range.
		for(int nI = 0; nI < SkinAddParent2.transform.childCount; nI++)
		{
			arAddSkin2[nI] = SkinAddParent2.transform.GetChild(nI).gameObject;
			arAddSkin2[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 51;
			arAddSkin2[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 51].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 51])
			{
				arAddSkin2[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin2[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent3.transform.childCount; nI++)
		{
			arAddSkin3[nI] = SkinAddParent3.transform.GetChild(nI).gameObject;
			arAddSkin3[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 61;
			arAddSkin3[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 61].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 61])
			{
				arAddSkin3[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin3[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent1.transform.childCount; nI++)
		{
			arAddSkin1[nI] = SkinAddParent1.transform.GetChild(nI).gameObject;
			arAddSkin1[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 71;
			arAddSkin1[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 71].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 71])
			{
				arAddSkin1[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin1[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent4.transform.childCount; nI++)
		{
			arAddSkin4[nI] = SkinAddParent4.transform.GetChild(nI).gameObject;
			arAddSkin4[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 81;
			arAddSkin4[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 81].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 81])
			{
				arAddSkin4[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin4[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent5.transform.childCount; nI++)
		{
			arAddSkin5[nI] = SkinAddParent5.transform.GetChild(nI).gameObject;
			arAddSkin5[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 91;
			arAddSkin5[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 91].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 91])
			{
				arAddSkin5[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin5[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}

		
		// Texture and name come through arPunchIndex, which maps slot number nI + 1 to a
		// characterSheet row. Slots numbered up to nMaxPunchIndex are drawn in colour and enabled,
		// and the rest are black and disabled. Both branches set nPunchSkinIndex = nI + 1, which
		// leaves EnablePunchSkin only colour and button state to change. Example: with
		// nMaxPunchIndex 3, slots 0 to 2 are enabled.
		for(int nI = 0; nI < PunchParent.transform.childCount; nI++)
		{
			arPunch[nI].GetComponentInChildren<UITexture>().mainTexture = SpriteManager.Instance.GetPunchSprite(DataManager.Instance.characterSheet.dataArray[DataManager.Instance.arPunchIndex[nI + 1]].Punchnameeng).texture;
			arPunch[nI].GetComponentInChildren<UILabel>().text = DataManager.Instance.GetPunchName(DataManager.Instance.arPunchIndex[nI + 1]);
			if(nI + 1 <= DataManager.Instance.nMaxPunchIndex)
			{
				arPunch[nI].GetComponentInChildren<UITexture>().color = new Color(1f, 1f, 1f);
				arPunch[nI].GetComponentInChildren<UIButton>().isEnabled = true;

				arPunch[nI].GetComponentInChildren<PunchSkinBtn>().nPunchSkinIndex = (nI + 1);
			}
			else
			{
				arPunch[nI].GetComponentInChildren<UITexture>().color = new Color(0f, 0f, 0f);
				arPunch[nI].GetComponentInChildren<UIButton>().isEnabled = false;

				arPunch[nI].GetComponentInChildren<PunchSkinBtn>().nPunchSkinIndex = (nI + 1);
			}
			// Highlights the equipped punch. nCurrentPunchIndex is 1-based and must lie between 1
			// and the slot count. UpdateBtnSelected moves this highlight later.
			arPunch[DataManager.Instance.nCurrentPunchIndex - 1].GetComponentInChildren<UIButton>().defaultColor = Color.green;
		}

		yield return null;
	}

	/// <summary>
	/// Redraws every skin grid with the same numbering and tinting as Init, so newly owned skins
	/// turn white. It reassigns the array entries and button numbers as well. It needs the arrays
	/// from Awake and both managers ready, as Init waits for, before it can run.
	/// </summary>
	public void UpdateSkinData()
	{
		for(int nI = 0; nI < SkinNoviceParent.transform.childCount; nI++)
		{
			arNoviceSkin[nI] = SkinNoviceParent.transform.GetChild(nI).gameObject;
			arNoviceSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 1;
			arNoviceSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 1].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 1])
			{
				arNoviceSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arNoviceSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinUsableParent.transform.childCount; nI++)
		{
			arUsableSkin[nI] = SkinUsableParent.transform.GetChild(nI).gameObject;
			arUsableSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 11;
			arUsableSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 11].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 11])
			{
				arUsableSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arUsableSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinRareParent.transform.childCount; nI++)
		{
			arRareSkin[nI] = SkinRareParent.transform.GetChild(nI).gameObject;
			arRareSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 21;
			arRareSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 21].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 21])
			{
				arRareSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arRareSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinUniqueParent.transform.childCount; nI++)
		{
			arUniqueSkin[nI] = SkinUniqueParent.transform.GetChild(nI).gameObject;
			arUniqueSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 31;
			arUniqueSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 31].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 31])
			{
				arUniqueSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arUniqueSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinLegendParent.transform.childCount; nI++)
		{
			arLegendSkin[nI] = SkinLegendParent.transform.GetChild(nI).gameObject;
			arLegendSkin[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 41;
			arLegendSkin[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 41].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 41])
			{
				arLegendSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arLegendSkin[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		// Same out-of-order Add mapping as Init: parent 2 from 51, parent 3 from 61, parent 1 from
		// 71, parent 4 from 81, parent 5 from 91.
		for(int nI = 0; nI < SkinAddParent2.transform.childCount; nI++)
		{
			arAddSkin2[nI] = SkinAddParent2.transform.GetChild(nI).gameObject;
			arAddSkin2[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 51;
			arAddSkin2[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 51].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 51])
			{
				arAddSkin2[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin2[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent3.transform.childCount; nI++)
		{
			arAddSkin3[nI] = SkinAddParent3.transform.GetChild(nI).gameObject;
			arAddSkin3[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 61;
			arAddSkin3[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 61].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 61])
			{
				arAddSkin3[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin3[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent1.transform.childCount; nI++)
		{
			arAddSkin1[nI] = SkinAddParent1.transform.GetChild(nI).gameObject;
			arAddSkin1[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 71;
			arAddSkin1[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 71].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 71])
			{
				arAddSkin1[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin1[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent4.transform.childCount; nI++)
		{
			arAddSkin4[nI] = SkinAddParent4.transform.GetChild(nI).gameObject;
			arAddSkin4[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 81;
			arAddSkin4[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 81].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 81])
			{
				arAddSkin4[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin4[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
		for(int nI = 0; nI < SkinAddParent5.transform.childCount; nI++)
		{
			arAddSkin5[nI] = SkinAddParent5.transform.GetChild(nI).gameObject;
			arAddSkin5[nI].GetComponentInChildren<CharacterSkinBtn>().nCharacterSkinIndex = nI + 91;
			arAddSkin5[nI].transform.GetChild(0).GetComponent<UITexture>().mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nI + 91].Skinname)[0].texture;
			if(DataManager.Instance.arSkin[nI + 91])
			{
				arAddSkin5[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				arAddSkin5[nI].transform.GetChild(0).GetComponent<UITexture>().color = Color.black;
			}
		}
	}

	/// <summary>
	/// Both arguments are 1-based punch numbers. The old slot returns to white and the new one
	/// turns green; when both are equal the slot ends green because the second write wins.
	/// </summary>
	public void UpdateBtnSelected(int nBeforePunchSkinIndex, int nPunchSkinIndex)
	{
		arPunch[nBeforePunchSkinIndex - 1].GetComponentInChildren<UIButton>().defaultColor = Color.white;
		arPunch[nPunchSkinIndex - 1].GetComponentInChildren<UIButton>().defaultColor = Color.green;
	}

	public void SetExclamationMarkState(bool bState)
	{
		ExclamationMark.SetActive(bState);
	}

	/// <summary>
	/// Opening the page hides the exclamation mark before the page is shown.
	/// </summary>
	public void OnClickIllustratedBookBtn()
	{
		SetExclamationMarkState(false);
		IllustratedBookPage.SetActive(true);
	}

	/// <summary>
	/// Equips nTempSkinIndex, which is the last owned skin passed to UpdateSkinPiece or the index
	/// given to OnClickEquipBtn2; before either has set it, the value is 0 and row 0 is applied.
	/// Each bonus field in DataManager is overwritten with the new skin's row, so the previous
	/// skin's bonuses are replaced, not added to. The method then sets the timed bonus, saves the
	/// index and has PlayerManager recompute its max bunno count from the new values.
	/// </summary>
	public void OnClickEquipBtn()
	{
		EquipBtn.GetComponentInChildren<UIButton>().defaultColor = Color.green;
		EquipBtn.GetComponentInChildren<UILabel>().text = DataManager.Instance.GetLanguage(127);

		// fAddAttackRate is reset from the sheet a few lines below, so any increase made by Skin43
		// or Skin48 is lost whenever a skin is equipped again.
		DataManager.Instance.fAddAllPotionTime = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Allpotiontime;
		DataManager.Instance.fAddAttackRate = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Attackrate;
		DataManager.Instance.fAddAttackSpeed = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Attackspeed;
		DataManager.Instance.fAddBossTime = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Bosstime;
		DataManager.Instance.fAddBunnoPotionTime = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Bunnopotiontime;
		DataManager.Instance.fAddBunnoTime = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Bunnotime;
		DataManager.Instance.nAddBunnoTouch = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Bunnotouch;
		DataManager.Instance.fAddCriticalChance = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Criticalchance;
		DataManager.Instance.sAddCriticalDmgRat = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Criticaldmgrat;
		DataManager.Instance.fAddDropPotionTime = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Droppotiontime;
		DataManager.Instance.fAddGoldRat = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Goldrate;
		DataManager.Instance.fAddSpeedPotionTime = DataManager.Instance.characterSkinSheet.dataArray[nTempSkinIndex].Speedpotiontime;

		// Cancelling before InvokeRepeating stops a re-equip of skin 43 from running two schedules
		// at once. With a delay of 0, the first +10 applies immediately and then repeats every 600
		// seconds. Equipping any other skin cancels the schedule.
		if (nTempSkinIndex == 43)
        {
			CancelInvoke("Skin43");
			InvokeRepeating("Skin43", 0f, 600f);
		}
		else
        {
			CancelInvoke("Skin43");
		}

		// Same pattern for skin 48: +50 applies immediately and then repeats every 3600 seconds.
		if (nTempSkinIndex == 48)
		{
			CancelInvoke("Skin48");
			InvokeRepeating("Skin48", 0f, 3600f);
		}
		else
		{
			CancelInvoke("Skin48");
		}


		// Saved once the timers are set. This stored index is the one UpdateSkinPiece compares
		// against to show the equipped state.
		DataManager.Instance.nCurrentCharacterSkinIndex = nTempSkinIndex;

		DataManager.Instance.SaveData(DataManager.Instance.nCurrentCharacterSkinIndex, "nCurrentCharacterSkinIndex");

		PlayerManager.Instance.UpdateMaxBunnoCount();
	}

	/// <summary>
	/// Repeating bonus for skin 43: adds 10 to fAddAttackRate until the value reaches 500, then
	/// holds it there. Example: from 480 it goes to 490 and then 500, and the next call sets 500
	/// and returns without refreshing ReinforcePage. The refresh runs only when
	/// ReinforcePage.instance exists.
	/// </summary>
	void Skin43()
    {
		if (DataManager.Instance.fAddAttackRate >= 500f)
		{
			DataManager.Instance.fAddAttackRate = 500f;
			return;
		}
		DataManager.Instance.fAddAttackRate += 10f;
		if (ReinforcePage.instance)
		{
			ReinforcePage.instance.UpdateAll();
		}
	}

	/// <summary>
	/// Same as Skin43 but with a step of 50 and a cap of 550. Example: from 450 it goes to 500 and
	/// then 550, and every later call holds it at 550.
	/// </summary>
	void Skin48()
    {
		if (DataManager.Instance.fAddAttackRate >= 550f)
		{
			DataManager.Instance.fAddAttackRate = 550f;
			return;
		}
		DataManager.Instance.fAddAttackRate += 50f;
		if(ReinforcePage.instance)
        {
			ReinforcePage.instance.UpdateAll();
		}
	}

	/// <summary>
	/// Equips a skin by number without going through UpdateSkinPiece, so the arSkin ownership check
	/// there does not apply. It saves nIndex, makes it the pending skin and runs the normal equip,
	/// which saves the same index again.
	/// </summary>
	public void OnClickEquipBtn2(int nIndex)
	{
		DataManager.Instance.SaveData(nIndex, "nCurrentCharacterSkinIndex");
		nTempSkinIndex = nIndex;
		OnClickEquipBtn();
	}

	/// <summary>
	/// Equips the pending skin and then has PlayerManager refresh the player's sprite, a step that
	/// OnClickEquipBtn on its own does not perform.
	/// </summary>
	public void SkinChangeBtnClick()
	{
		OnClickEquipBtn();

		PlayerManager.Instance.UpdatePlayerSprite();
	}				

	/// <summary>
	/// Only hides the page; the equipped skin, its bonuses and any running skin-43 or skin-48 timer
	/// stay as they are.
	/// </summary>
	public void OnClickCloseBtn()
	{
		IllustratedBookPage.SetActive(false);
	}
}
