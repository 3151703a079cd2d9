/*
 * Fills in one boss-challenge button's labels and lock state from its position in the list, and
 * starts the matching boss battle when it is clicked. Awake reads the button's index from the
 * digits in its GameObject name and starts Init. OnEnable runs Init again, so the lock state
 * follows the player's current maximum punch level or skin-piece counts each time the button
 * reappears. Init waits for GameManager, then chooses texts, a recommended level range and an
 * unlock test by index. Click uses the same index to charge gems, start the battle through
 * GameManager and save the attempt count in DataManager.
 */
using DG.Tweening;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using Stage_Enum;


/// <summary>
/// Expects a UIButton on this object or one of its children, and a number in the object name that
/// picks which of the twenty challenges the button stands for.
/// </summary>
public class BossModeBtn : MonoBehaviour
{
	/// <summary>
	/// Labels that Init overwrites on every run. ChallengeLabel shows either the challenge text
	/// with its gem price in black, or the failure text with the unlock condition in red.
	/// </summary>
	public UILabel TitleLabel;
	public UILabel BossCountLabel;
	public UILabel RecommendlevelLabel;
	public UILabel ChallengeLabel;
	/// <summary>
	/// Click activates this popup when the player has fewer gems than the challenge costs, after
	/// closing the boss page.
	/// </summary>
	public GameObject textPopup;

	/// <summary>
	/// Found once in Awake. Init sets its colours and switches isEnabled to lock or unlock the
	/// challenge for indices 2 to 20.
	/// </summary>
	private UIButton button;
	/// <summary>
	/// Init shows this only while a paid challenge (index 2 to 20) is unlocked and hides it while
	/// locked. Index 1 never changes it.
	/// </summary>
	public GameObject jewelSprite; 
	//프리팹 인덱스 번호 -> 1~20 index
	private int nBtnIndex;
	/// <summary>
	/// Passed unchanged as the first argument of every StartBossModeo call in Click.
	/// </summary>
	Color screenColor=new Color(184.0f/255.0f,255.0f/255.0f,211.0f/255.0f);
	/// <summary>
	/// Unity calls Awake before the first OnEnable, so nBtnIndex is already parsed when OnEnable
	/// reads it. The regex removes every non-digit from the object name before int.Parse reads the
	/// rest. "BossModeBtn (7)" gives 7, "Btn2 (3)" gives 23, and a name with no digits makes
	/// int.Parse throw.
	/// </summary>
	public void Awake()
	{
		// GetComponentInChildren checks this object first, then its children, and returns the
		// first UIButton found. Init and Click both use this reference.
		button = this.transform.GetComponentInChildren<UIButton>();

		//프리팹 인덱스 번호
		nBtnIndex = int.Parse(Regex.Replace(this.transform.name, @"\D", string.Empty));
		
		// Started only after nBtnIndex is set, because every branch of Init depends on it.
		StartCoroutine(Init());
	}
    /// <summary>
    /// Runs each time the button becomes active, so the lock state is rebuilt from the current
    /// DataManager values and never kept from an earlier showing.
    /// </summary>
    public void OnEnable()
    {
        // Only the first button does this extra step. When the first entry of arFirstBossMode is
        // false, it hides StageManager's CheckIcon.
        if (nBtnIndex == 1)
        {
            if (!DataManager.Instance.arFirstBossMode[0])
            {
                Debug.Log("보스모드처음버튼활성");
                StageManager.Instance.CheckIcon.SetActive(false);
            }
        }
        // Refreshes labels and lock state with the latest level and skin-piece data.
        StartCoroutine(Init());
    }

    /// <summary>
    /// A coroutine, so it can wait over several frames until GameManager exists before it touches
    /// DataManager-driven UI.
    /// </summary>
    private IEnumerator Init()
	{
		//로딩 다 되고 시작하기
		while (!GameManager.Instance)
		{
			// Polls once per frame until GameManager.Instance tests true. Nothing below runs
			// before then.
			yield return new WaitForEndOfFrame();
		}

		// Locked buttons are drawn gray and open ones white. The switch below only sets isEnabled.
		button.disabledColor = Color.gray;
		button.defaultColor = Color.white;

		//버튼 Field초기화
		switch (nBtnIndex)
		{
			// Index 1 has no unlock test and no price line, so isEnabled and jewelSprite keep
			// their previous state. This matches Click, where index 1 charges no gems.
			case 1:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title);

				// The int is joined to the string by concatenation, so for index 1 the text is
				// "1", then the From text, then " : 4", then the _times text. The joined text is
				// used as a format string, so localized texts used here must not contain braces.
				BossCountLabel.text = string.Format(1 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 4" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				// The recommended range is fixed text and does not depend on the player's level.
				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 1~30");
				RecommendlevelLabel.color = Color.blue;

				ChallengeLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Challenge);
				break;
			// Unlocks when nMaxPunchLevel is at least 15. The price 15 after the blank line is the
			// amount Click deducts for this index, so the two must change together.
			case 2:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title2);

				BossCountLabel.text = string.Format(2 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 20~50");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 15)
				{
					button.isEnabled = true;
					// The two line breaks leave an empty line between the challenge text and the
					// price, for example the challenge text, a blank line, then "15".
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n15");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					// Locked: the button is disabled, and the label shows the failure text on one
					// line and the condition with the required level on the next, in red.
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 15LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at a maximum punch level of 35 and shows a price of 20, which is what Click
			// charges for index 3.
			case 3:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title3);

				BossCountLabel.text = string.Format(3 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 50~100");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 35)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n20");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 35LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at a maximum punch level of 60 and shows a price of 25, which matches Click
			// for index 4.
			case 4:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title4);

				BossCountLabel.text = string.Format(4 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 100~150");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 60)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n25");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 60LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at a maximum punch level of 100 and shows a price of 30, which matches Click
			// for index 5.
			case 5:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title5);

				BossCountLabel.text = string.Format(5 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 150~200");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 100)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n30");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 100LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlike the level-gated cases, index 6 is gated on skin pieces and shows a price of
			// 35, which matches Click for index 6.
			case 6:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title6);

				BossCountLabel.text = string.Format(6 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 200~300");
				RecommendlevelLabel.color = Color.blue;

				// Starts unlocked and becomes locked as soon as any checked entry falls short.
				bool IsLock6 = false;

				// Checks keys 11 to 20 inclusive and needs each count to be at least 2. If all are
				// 2 except key 15 at 1, the button stays locked. The Dictionary indexer throws
				// KeyNotFoundException if any of these keys is absent.
				for (int i = 11; i <= 20; i++)
				{
					if (DataManager.Instance.dicCharacterSkinPiece[i] < 2)
						IsLock6 = true;

				}
				if (IsLock6 == false)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n35");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					// The locked text comes from a single language entry instead of a "Condition :
					// NLV" line, because there is no level to show.
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.BossModeCondition01));
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at a maximum punch level of 200 and shows a price of 40, which matches Click
			// for index 7.
			case 7:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title7);

				BossCountLabel.text = string.Format(7 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 300~400");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 200)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n40");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 200LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at a maximum punch level of 250 and shows a price of 45, which matches Click
			// for index 8.
			case 8:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title8);

				BossCountLabel.text = string.Format(8 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 400~500");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 250)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n45");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 250LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at a maximum punch level of 300 and shows a price of 50, which matches Click
			// for index 9.
			case 9:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title9);

				BossCountLabel.text = string.Format(9 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 500~600");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 300)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n50");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 300LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Skin-piece gate with a price of 55, which matches Click for index 10.
			case 10:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title10);
				BossCountLabel.text = string.Format(10 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 5" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 600~700");
				RecommendlevelLabel.color = Color.blue;

				bool IsLock10 = false;

				// Keys 21 to 30 inclusive must each hold at least 3 pieces. One entry at 2 keeps
				// the button locked.
				for (int i = 21; i <= 30; i++)
				{
					if (DataManager.Instance.dicCharacterSkinPiece[i] < 3)
						IsLock10 = true;
				}
				if (IsLock10 == false)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n55");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.BossModeCondition02));
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Boss count drops to 4 here. The gate is skin pieces, and the price of 60 matches
			// Click for index 11.
			case 11:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title11);

				BossCountLabel.text = string.Format(11 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 4" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 700~800");
				RecommendlevelLabel.color = Color.blue;

				bool IsLock11 = false;

				// Keys 31 to 40 inclusive must each hold at least 3 pieces, with the same
				// any-short-locks rule as index 10.
				for (int i = 31; i <= 40; i++)
				{
					if (DataManager.Instance.dicCharacterSkinPiece[i] < 3)
						IsLock11 = true;
				}
				if (IsLock11 == false)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.BossModeCondition03));
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Three bosses. Unlocks at a maximum punch level of 400 and shows a price of 60, the
			// flat price Click uses for every index from 11 to 20.
			case 12:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title12);

				BossCountLabel.text = string.Format(12 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 3" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel) + " : 800~900");
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 400)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 400LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// From here on, the recommended level uses real {0} and {1} placeholders, giving the
			// Recommendlevel text, " : 900 ", then the LevelOver text. The unlock level of 850 is
			// below the recommended 900.
			case 13:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title13);

				BossCountLabel.text = string.Format(13 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 1" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				// The localized texts are passed as arguments here, not inside the format string,
				// so braces in them are not read as placeholders.
				RecommendlevelLabel.text = string.Format("{0} : 900 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 850)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 850LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Two bosses. Unlocks at 900 with 950 recommended, price 60.
			case 14:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title14);

				BossCountLabel.text = string.Format(14 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 2" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format("{0} : 950 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 900)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 900LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at 975 with 1000 recommended, price 60.
			case 15:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title15);

				BossCountLabel.text = string.Format(15 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 2" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format("{0} : 1000 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 975)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 975LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}

				break;
			// One boss. Unlocks at 1050 with 1100 recommended, price 60.
			case 16:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title16);

				BossCountLabel.text = string.Format(16 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 1" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format("{0} : 1100 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 1050)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 1050LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at 1100 with 1200 recommended, price 60.
			case 17:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title17);

				BossCountLabel.text = string.Format(17 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 2" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format("{0} : 1200 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 1100)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 1100LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}

				break;
			// Unlocks at 1175 with 1300 recommended, price 60.
			case 18:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title18);

				BossCountLabel.text = string.Format(18 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 2" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format("{0} : 1300 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 1175)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 1175LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// Unlocks at 1250 with 1400 recommended, price 60.
			case 19:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title19);

				BossCountLabel.text = string.Format(19 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 2" + DataManager.Instance.GetLanguage((int)eLanguageText._times));

				RecommendlevelLabel.text = string.Format("{0} : 1400 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 1250)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 1250LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// The last challenge: one boss, unlocks at 1350 with 1500 recommended, price 60.
			case 20:
				TitleLabel.text = DataManager.Instance.GetLanguage((int)eLanguageText.Title20);

				BossCountLabel.text = string.Format(20 + DataManager.Instance.GetLanguage((int)eLanguageText.From) + " : 1" + DataManager.Instance.GetLanguage((int)eLanguageText._times));


				RecommendlevelLabel.text = string.Format("{0} : 1500 {1}", DataManager.Instance.GetLanguage((int)eLanguageText.Recommendlevel), DataManager.Instance.GetLanguage((int)eLanguageText.LevelOver));
				RecommendlevelLabel.color = Color.blue;

				if (DataManager.Instance.nMaxPunchLevel >= 1350)
				{
					button.isEnabled = true;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Challenge) + "\r\n\r\n60");
					ChallengeLabel.color = Color.black;

					jewelSprite.SetActive(true);
				}
				else
				{
					button.isEnabled = false;
					ChallengeLabel.text = string.Format(DataManager.Instance.GetLanguage((int)eLanguageText.Fail) + "\r\n" + DataManager.Instance.GetLanguage((int)eLanguageText.Condition) + " : 1350LV");
					ChallengeLabel.color = Color.red;

					jewelSprite.SetActive(false);
				}
				break;
			// An index outside 1 to 20 leaves every label and the button state as they were.
			default:
				break;
		}
		// Applied after the switch, so when bSkinCheat is set it overrides any lock decided above.
		// The label may still show the red failure text.
		if (DataManager.Instance.bSkinCheat == true)
        {
			button.isEnabled = true;
        }
	}

	/// <summary>
	/// Runs ActivebossBG, then charges this index's price if the player can afford it and starts
	/// the battle. The attempt counter and achievement update at the end run after the switch, once
	/// per click that the gem check does not refuse.
	/// </summary>
	public void Click()//보스모드만들기
	{
		// Called before the gem check, so it runs for every index, even when the battle does not
		// start.
		StageManager.Instance.ActivebossBG();
		switch (nBtnIndex)
		{
			// The free challenge goes straight to the battle, with no gem check and no save of
			// nJewel.
			case 1:
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText01), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText02), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText03), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			case 2:

				// The greater-or-equal check keeps nJewel from going below zero: 15 gems pays
				// exactly and leaves 0, while 14 takes the else branch.
				if (DataManager.Instance.nJewel >= 15)
				{
					DataManager.Instance.nJewel -= 15;
					// The shown gem count is refreshed from the reduced value, and that value is
					// then saved under the "nJewel" key.
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					// When the player cannot afford it, the boss page is closed and the popup
					// shown. The return leaves Click here, so neither StartBossModeo nor the
					// attempt counter runs.
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				// Every call passes screenColor, three texts chosen for this index, the shared
				// BossModeText04 text, and nBtnIndex last.
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText05), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText208), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText14), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 20 gems, the price Init shows for index 3. The charge, save and fallback
			// follow the same pattern as index 2.
			case 3:
				if (DataManager.Instance.nJewel >=20)
				{
					DataManager.Instance.nJewel -= 20;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText08), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText209), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText13), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 25 gems, which matches the label for index 4.
			case 4:
				if (DataManager.Instance.nJewel >= 25)
				{
					DataManager.Instance.nJewel -= 25;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText09), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText210), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText12), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;

			// Costs 30 gems, which matches the label for index 5.
			case 5:
				if (DataManager.Instance.nJewel >= 30)
				{
					DataManager.Instance.nJewel -= 30;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText10), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText211), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText11), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 35 gems, which matches the label for the first skin-piece challenge.
			case 6:
				if (DataManager.Instance.nJewel >= 35)
				{
					DataManager.Instance.nJewel -= 35;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText15), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText212), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText21), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 40 gems, which matches the label for index 7.
			case 7:
				if (DataManager.Instance.nJewel >= 40)
				{
					DataManager.Instance.nJewel -= 40;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText16), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText213), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText22), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 45 gems, which matches the label for index 8.
			case 8:
				if (DataManager.Instance.nJewel >= 45)
				{
					DataManager.Instance.nJewel -= 45;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText17), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText214), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText23), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 50 gems. With exactly 50 the balance reaches 0 and the battle starts.
			case 9:
				if (DataManager.Instance.nJewel >= 50)
				{
					DataManager.Instance.nJewel -= 50;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText18), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText215), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText24), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 55 gems, which matches the label for the second skin-piece challenge.
			case 10:
				if (DataManager.Instance.nJewel >= 55)
				{
					DataManager.Instance.nJewel -= 55;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText19), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText216), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText20), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// From index 11 to 20 the price is a flat 60 gems, matching the "60" that Init shows
			// for each of them.
			case 11:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText115), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText217), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText121), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems. Only the texts passed to StartBossModeo differ from index 11.
			case 12:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText116), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText218), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText122), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 13.
			case 13:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText117), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText219), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText123), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 14.
			case 14:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText118), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText220), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText124), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 15.
			case 15:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText119), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText221), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText125), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 16.
			case 16:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText120), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText222), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText126), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 17.
			case 17:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText114), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText223), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText127), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 18.
			case 18:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText179), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText180), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText181), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for index 19.
			case 19:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText185), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText186), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText187), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// Costs 60 gems, with the texts for the last challenge.
			case 20:
				if (DataManager.Instance.nJewel >= 60)
				{
					DataManager.Instance.nJewel -= 60;
					StageManager.Instance.UpdateJuwelLabel();

					DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
				}
				else
				{
					BossModePage.instance.DisActive();
					textPopup.SetActive(true);
					return;
				}
				GameManager.Instance.StartBossModeo(screenColor, DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText189), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText190), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText191), DataManager.Instance.GetLanguage((int)eLanguageText.BossModeText04), nBtnIndex);
				break;
			// An unknown index starts no battle, but the code after the switch still runs.
			default:
				break;
		}
		// The counter is incremented and saved under "nBossModechallengeCount" before the
		// achievement page reads it.
		DataManager.Instance.nBossModechallengeCount++;
		DataManager.Instance.SaveData(DataManager.Instance.nBossModechallengeCount, "nBossModechallengeCount");
		// Runs after the save, so the achievement page sees the new count.
		AchievementsPage.instance.UpdateBossModeBossChallangeCount();
	}
}
