/*
 * Punch level upgrade button. Clicking asks DataManager to level up. The level, next value (the
 * character sheet's row of the next level) and cost labels and the button state refresh on enable
 * and whenever UpdatePunchLevelUpBtn is called.
 */
using UnityEngine;

public class PunchLevelUpBtn : MonoBehaviour 
{
    public static PunchLevelUpBtn instance;
    public UIButton LevelUpBtn;
    public UILabel CurrentLevelLabel;
    public UILabel NextValueLabel;
    public UILabel NextGoldCostLabel;

	public void Awake()
	{
		instance = this;
	}

    public void OnEnable()
    {
        UpdatePunchLevelUpBtn();
    }

    public void OnClickPunchLevelUpBtn()
    {
        DataManager.Instance.PunchLevelUp();
    }

    public void UpdatePunchLevelUpBtn()
    {
        CurrentLevelLabel.text = DataManager.Instance.GetPunchLevel().ToString() + DataManager.Instance.GetLanguage(432);
        NextValueLabel.text = DataManager.Instance.characterSheet.dataArray[Mathf.Min(DataManager.Instance.GetPunchLevel() + 1, 1600)].Currentdmg.ToString();
        NextGoldCostLabel.text = DataManager.Instance.GetLanguage(435) + DataManager.Instance.GetPunchLevelUpCost().ToString("#,###") + DataManager.Instance.GetLanguage(436);

        long gold = DataManager.Instance.GetGold();
        long cost = DataManager.Instance.GetPunchLevelUpCost();

        if (DataManager.Instance.GetPunchLevel() >= 1600)
        {
            LevelUpBtn.enabled = false;
            LevelUpBtn.defaultColor = Color.gray;
        }
        else if (cost <= gold)
        {
            LevelUpBtn.defaultColor = Color.white;
            LevelUpBtn.enabled = true;
        }
        else
        {
            LevelUpBtn.enabled = false;
            LevelUpBtn.defaultColor = Color.gray;
        }
    }
}
