/*
 * Attack speed upgrade button. Clicking asks DataManager to level up. The level, next speed and
 * cost labels and the button state refresh on enable and whenever UpdateSpeedLevelUpBtn is called.
 */
using UnityEngine;

public class AttackSpeedUpBtn : MonoBehaviour 
{
    public static AttackSpeedUpBtn instance;
    public UIButton LevelUpBtn;
    public UILabel CurrentSpeedLevelLabel;
    public UILabel NextSpeedValueLabel;
    public UILabel NextSpeedGoldCostLabel;

	public void Awake()
	{
		instance = this;
	}

    public void OnEnable()
    {
        UpdateSpeedLevelUpBtn();
    }

    public void OnClickSpeedLevelUpBtn()
    {
        DataManager.Instance.SpeedLevelUp();
    }

    public void UpdateSpeedLevelUpBtn()
    {
        CurrentSpeedLevelLabel.text = DataManager.Instance.GetAttackSpeedLevel().ToString() + DataManager.Instance.GetLanguage(432);
        NextSpeedValueLabel.text = DataManager.Instance.GetNextSpeed().ToString();
        // "#,###" groups thousands, so 12500 shows as 12,500, and a cost of 0 gives an empty
        // string.
        NextSpeedGoldCostLabel.text = DataManager.Instance.GetLanguage(435) + DataManager.Instance.GetSpeedLevelUpCost().ToString("#,###") + DataManager.Instance.GetLanguage(436);

        long gold = DataManager.Instance.GetGold();
        long cost = DataManager.Instance.GetSpeedLevelUpCost();

        // Level 100 is the cap and greys out the button whatever the gold. Below the cap, the
        // button is enabled only when gold covers the cost.
        if (DataManager.Instance.GetAttackSpeedLevel() >= 100)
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
