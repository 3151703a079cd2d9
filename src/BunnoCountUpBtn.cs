/*
 * Rage touch count upgrade button. Clicking asks DataManager to level up. The level, next count
 * and cost labels and the button state refresh on enable or when UpdateBunnoCountLevelUpBtn is
 * called.
 */
using UnityEngine;

public class BunnoCountUpBtn : MonoBehaviour {

    public static BunnoCountUpBtn instance;
    public UIButton LevelUpBtn;
    public UILabel CurrentLevelLabel;
    public UILabel NextBunnoCountValueLabel;
    public UILabel NextBunnoCountCostLabel;
    
	public void Awake()
	{
		instance = this;
	}

    public void OnEnable()
    {
        UpdateBunnoCountLevelUpBtn();
    }

    public void OnClickBunnoCountLevelUp()
    {
        DataManager.Instance.BunnoCountLevelUp();
    }

    public void UpdateBunnoCountLevelUpBtn()
    {
        CurrentLevelLabel.text = DataManager.Instance.GetBunnoTouchLevel().ToString() + DataManager.Instance.GetLanguage(432);
        NextBunnoCountValueLabel.text = DataManager.Instance.GetNextBunnoCount().ToString() + DataManager.Instance.GetLanguage(438);
        // Under "#,###", a cost of 0 formats as an empty string.
        NextBunnoCountCostLabel.text = DataManager.Instance.GetLanguage(435) + DataManager.Instance.GetBunnoTouchLevelUpCostGold().ToString("#,###") + DataManager.Instance.GetLanguage(436);

        long gold = DataManager.Instance.GetGold();
        long cost = DataManager.Instance.GetBunnoTouchLevelUpCostGold();

        // Level 10 is the cap. Below the cap, the button is enabled only when gold is at least the
        // cost, so a cost of 500 with 499 gold stays grey.
        if (DataManager.Instance.GetBunnoTouchLevel() >= 10)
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
