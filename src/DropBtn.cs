/*
 * Drop potion (yellow): enemies drop double gold for the potion's time.
 */
using UnityEngine;

/// <summary>
/// Yellow potion button; PotionBtn keeps its count label and timer, while the effect itself is
/// EnemyManager's gold drop flag, set here on use and cleared in PotionEnd.
/// </summary>
public class DropBtn : PotionBtn
{
	public static DropBtn instance;

	public void Awake()
	{
		instance = this;
	}

	protected override int nPotion { get { return DataManager.Instance.nDropPotion; } }

	/// <summary>
	/// Counts, saves and refreshes only after UsePotion agrees, so a refused click spends nothing.
	/// </summary>
	public void OnClickDropBtn()
	{
		if (!UsePotion())
			return;
		DataManager.Instance.nDropPotion--;
		DataManager.Instance.SaveData(DataManager.Instance.nDropPotion, "nDropPotion");
		UpdateDropBtn();
		StartTime(fPotionTime, DataManager.Instance.fAddDropPotionTime);
		EnemyManager.Instance.UpdateGoldDrop(true);
	}

	/// <summary>
	/// The auto setting only adds the click; UsePotion's checks still apply.
	/// </summary>
	public void AutoPotion()
	{
		if (DataManager.Instance.bYellowPotionAutoState)
			OnClickDropBtn();
	}

	public void UpdateDropBtn()
	{
		UpdateCount();
	}

	protected override void PotionEnd()
	{
		EnemyManager.Instance.UpdateGoldDrop(false);
	}
}
