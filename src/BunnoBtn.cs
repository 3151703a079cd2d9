/*
 * Rage (bunno). A full gauge calls ActiveBunno: rage mode for the rage time (upgrade level plus the
 * skin's bonus seconds), counted for the achievements. The rage potion (red) fills the gauge and
 * holds it in rage for the potion's time. Either way the gauge empties when the time ends.
 */
using UnityEngine;

public class BunnoBtn : PotionBtn
{
	public static BunnoBtn instance;
	public GameObject BunnoBackGround;

	public void Awake()
	{
		instance = this;
	}

	protected override int nPotion { get { return DataManager.Instance.nBunnoPotion; } }

	public void OnClickBunnoBtn()
	{
		if (!UsePotion())
			return;
		DataManager.Instance.nBunnoPotion--;
		DataManager.Instance.SaveData(DataManager.Instance.nBunnoPotion, "nBunnoPotion");
		UpdateBunnoBtn();
		PlayerManager.Instance.BunnoStart();
		BunnoBackGround.SetActive(true);
		StartTime(fPotionTime, DataManager.Instance.fAddBunnoPotionTime);
	}

	public void ActiveBunno()
	{
		DataManager.Instance.nBunnoUseCount++;
		DataManager.Instance.SaveData(DataManager.Instance.nBunnoUseCount, "nBunnoUseCount");
		AchievementsPage.instance.UpdateBunnoUseCount();
		BunnoBackGround.SetActive(true);
		fTime = DataManager.Instance.GetBunnoTime();
	}

	public void AutoPotion()
	{
		if (DataManager.Instance.bRedPotionAutoState)
			OnClickBunnoBtn();
	}

	public void UpdateBunnoBtn()
	{
		UpdateCount();
	}

	protected override void PotionEnd()
	{
		BunnoBackGround.SetActive(false);
		PlayerManager.Instance.BunnoEnd();
	}
}
