/*
 * Speed potion (blue): faster punching for the potion's time.
 */
using UnityEngine;

/// <summary>
/// Blue potion button; PotionBtn keeps its count label and timer, while the effect is
/// PlayerManager's speed potion flag, set here on use and cleared in PotionEnd.
/// </summary>
public class SpeedBtn : PotionBtn
{
	public static SpeedBtn instance;

	public void Awake()
	{
		instance = this;
	}

	protected override int nPotion { get { return DataManager.Instance.nSpeedPotion; } }

	/// <summary>
	/// Counts, saves and refreshes only after UsePotion agrees, so a refused click spends nothing.
	/// </summary>
	public void OnClickSpeedBtn()
	{
		if (!UsePotion())
			return;
		DataManager.Instance.nSpeedPotion--;
		DataManager.Instance.SaveData(DataManager.Instance.nSpeedPotion, "nSpeedPotion");
		UpdateSpeedBtn();
		StartTime(fPotionTime, DataManager.Instance.fAddSpeedPotionTime);
		PlayerManager.Instance.UpdateSpeedPotion(true);
	}

	/// <summary>
	/// The auto setting only adds the click; UsePotion's checks still apply.
	/// </summary>
	public void AutoPotion()
	{
		if (DataManager.Instance.bBluePotionAutoState)
			OnClickSpeedBtn();
	}

	public void UpdateSpeedBtn()
	{
		UpdateCount();
	}

	protected override void PotionEnd()
	{
		PlayerManager.Instance.UpdateSpeedPotion(false);
	}
}
