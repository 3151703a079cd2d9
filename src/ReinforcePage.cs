/*
 * The upgrade page: the six upgrade buttons (punch level, attack speed, critical chance, critical
 * damage rate, rage touch count, rage time) and the gold they are paid with.
 */
using UnityEngine;

public class ReinforcePage : MonoBehaviour
{
	public static ReinforcePage instance;
	public UILabel GoldLabel;

	public void Awake()
	{
		instance = this;
	}

	public void OnEnable()
	{
		UpdateGold();
	}

	public void Active()
	{
		gameObject.SetActive(true);
	}

	public void DisActive()
	{
		gameObject.SetActive(false);
	}

	public void UpdateGold()
	{
		GoldLabel.text = DataManager.Instance.GetGold().ToString("#,###");
	}

	public void UpdateAll()
	{
		UpdateGold();
		PunchLevelUpBtn.instance.UpdatePunchLevelUpBtn();
		AttackSpeedUpBtn.instance.UpdateSpeedLevelUpBtn();
		CriticalChanceUpBtn.instance.UpdateCriticalChanceLevelUpBtn();
		CriticalRateUpBtn.instance.UpdateCriticalRateLevelUpBtn();
		BunnoCountUpBtn.instance.UpdateBunnoCountLevelUpBtn();
		BunnoTimeUpBtn.instance.UpdateBunnoTimeLevelUp();
	}
}
