/*
 * DataManager's calls into the managers that show a level-up: the gold label, the gold buddies'
 * locks, the player's attack speed and rage gauge, the collection book's punches.
 */
public partial class DataManager
{
	partial void GoldPaid(long lCost)
	{
		if (StageManager.Instance)
			StageManager.Instance.GoldChange(-lCost);
	}

	partial void MaxPunchLevelRaised()
	{
		if (GoldBuddyManager.instance)
			GoldBuddyManager.instance.GoldBuddyUpdate();
	}

	partial void PunchOpened(int nPunchIndex)
	{
		if (IllustratedBook.instance)
		{
			IllustratedBook.instance.EnablePunchSkin(nPunchIndex);
			IllustratedBook.instance.SetExclamationMarkState(true);
		}
	}

	partial void AttackSpeedChanged()
	{
		if (PlayerManager.Instance)
			PlayerManager.Instance.UpdateAutoAttackSpeed();
	}

	partial void BunnoTouchChanged()
	{
		if (PlayerManager.Instance)
			PlayerManager.Instance.UpdateMaxBunnoCount();
	}
}
