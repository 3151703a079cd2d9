/*
 * Rage time upgrade button. Clicking asks DataManager to level up. The level, next value (the
 * character sheet's row of the next level) and cost labels and the button state refresh on enable
 * and whenever UpdateBunnoTimeLevelUp is called.
 */
using UnityEngine;

public class BunnoTimeUpBtn : MonoBehaviour 
{
    public static BunnoTimeUpBtn instance;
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
        UpdateBunnoTimeLevelUp();
    }

    public void OnClickBunnoTimeLevelUpBtn()
    {
        DataManager.Instance.BunnoTimeLevelUp();
    }

    public void UpdateBunnoTimeLevelUp()
    {
        CurrentLevelLabel.text = DataManager.Instance.GetBunnoTimeLevel().ToString() + DataManager.Instance.GetLanguage(432);
        NextValueLabel.text = DataManager.Instance.characterSheet.dataArray[Mathf.Min(DataManager.Instance.GetBunnoTimeLevel() + 1, 30)].Bunnotimesec.ToString();
        NextGoldCostLabel.text = DataManager.Instance.GetLanguage(435) + DataManager.Instance.GetBunnoTimeLevelUpCostGold().ToString("#,###") + DataManager.Instance.GetLanguage(436);

        long gold = DataManager.Instance.GetGold();
        long cost = DataManager.Instance.GetBunnoTimeLevelUpCostGold();

        if (DataManager.Instance.GetBunnoTimeLevel() >= 30)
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
