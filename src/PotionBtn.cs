/*
 * Common part of the three potion buttons (SpeedBtn, BunnoBtn, DropBtn): the count label, one
 * potion at a time, the use counted for the achievements, and the effect's timer, which
 * PotionStopState pauses and resumes and whose end calls PotionEnd.
 */
using System.Collections;
using UnityEngine;

public abstract class PotionBtn : MonoBehaviour
{
	public UILabel CountLabel;
	public UILabel TimeLabel;

	protected const float fPotionTime = 30f;
	protected float fTime;
	private bool bRun = true;

	protected abstract int nPotion { get; }
	protected abstract void PotionEnd();

	public void Start()
	{
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		while (!DataManager.Instance || !DataManager.Instance.bReady)
		{
			yield return new WaitForSeconds(0.1f);
		}
		UpdateCount();
	}

	protected void UpdateCount()
	{
		CountLabel.text = nPotion.ToString();
	}

	// A potion is taken only when one is left, none is running and potions are not stopped.
	protected bool UsePotion()
	{
		if (!bRun || fTime > 0 || nPotion <= 0)
			return false;
		DataManager.Instance.nPotionUseCount++;
		DataManager.Instance.SaveData(DataManager.Instance.nPotionUseCount, "nPotionUseCount");
		AchievementsPage.instance.UpdateUsePotionCount();
		return true;
	}

	// fAddPercent: the skin's bonus for this potion, added to the all-potion bonuses of skin and buddy.
	protected void StartTime(float fSecond, float fAddPercent)
	{
		fTime = fSecond * (1f + (fAddPercent + DataManager.Instance.fAddAllPotionTime + DataManager.Instance.fAddBuddyAllPotion) / 100f);
	}

	public void PotionStopState(bool bState)
	{
		bRun = bState;
	}

	public void Update()
	{
		if (fTime <= 0 || !bRun)
			return;
		fTime -= Time.deltaTime;
		TimeLabel.text = fTime > 0 ? Mathf.CeilToInt(fTime).ToString() : string.Empty;
		if (fTime <= 0)
			PotionEnd();
	}
}
