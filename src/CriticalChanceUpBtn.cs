/*
 * Critical chance upgrade button. Clicking asks DataManager to level up. The level, next value
 * (the character sheet's row of the next level) and cost labels and the button state refresh on
 * enable and whenever UpdateCriticalChanceLevelUpBtn is called.
 */
using UnityEngine;

public class CriticalChanceUpBtn : MonoBehaviour 
{
    public static CriticalChanceUpBtn instance;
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
        UpdateCriticalChanceLevelUpBtn();
    }

    public void OnClickCriticalChanceLevelUpBtn()
    {
        DataManager.Instance.CriticalChanceLevelUp();
    }

    public void UpdateCriticalChanceLevelUpBtn()
    {
        CurrentLevelLabel.text = DataManager.Instance.GetCriticalChanceLevel().ToString() + DataManager.Instance.GetLanguage(432);
        NextValueLabel.text = DataManager.Instance.characterSheet.dataArray[Mathf.Min(DataManager.Instance.GetCriticalChanceLevel() + 1, 10)].Criticalchance.ToString();
        NextGoldCostLabel.text = DataManager.Instance.GetLanguage(435) + DataManager.Instance.GetCriticalChanceLevelUPCost().ToString("#,###") + DataManager.Instance.GetLanguage(436);

        long gold = DataManager.Instance.GetGold();
        long cost = DataManager.Instance.GetCriticalChanceLevelUPCost();

        if (DataManager.Instance.GetCriticalChanceLevel() >= 10)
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
