/*
 * Critical damage rate upgrade button. Clicking asks DataManager to level up. The level, next
 * value (the character sheet's row of the next level) and cost labels and the button state refresh
 * on enable and whenever UpdateCriticalRateLevelUpBtn is called.
 */
using UnityEngine;

public class CriticalRateUpBtn : MonoBehaviour 
{
    public static CriticalRateUpBtn instance;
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
        UpdateCriticalRateLevelUpBtn();
    }

    public void OnClickCriticalRateLevelUpBtn()
    {
        DataManager.Instance.CriticalRateLevelUp();
    }

    public void UpdateCriticalRateLevelUpBtn()
    {
        CurrentLevelLabel.text = DataManager.Instance.GetCriticalRateLevel().ToString() + DataManager.Instance.GetLanguage(432);
        NextValueLabel.text = DataManager.Instance.characterSheet.dataArray[Mathf.Min(DataManager.Instance.GetCriticalRateLevel() + 1, 10)].Criticaldmgrat.ToString();
        NextGoldCostLabel.text = DataManager.Instance.GetLanguage(435) + DataManager.Instance.GetCriticalDamageRateCostGold().ToString("#,###") + DataManager.Instance.GetLanguage(436);

        long gold = DataManager.Instance.GetGold();
        long cost = DataManager.Instance.GetCriticalDamageRateCostGold();

        if (DataManager.Instance.GetCriticalRateLevel() >= 10)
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
