/*
 * DataManager's calls into the managers that show a level-up or a skin gained: the gold labels,
 * the gold buddies' locks, the player's attack speed and rage gauge, the collection book's
 * punches, the achievement rows of the punch level and of the punches and skins collected.
 */
public partial class DataManager
{
	partial void GoldPaid(long lCost)
	{
		if (StageManager.Instance)
			StageManager.Instance.GoldChange(-lCost);
		if (ReinforcePage.instance)
			ReinforcePage.instance.UpdateGold();
	}

	partial void MaxPunchLevelRaised()
	{
		if (GoldBuddyManager.instance)
			GoldBuddyManager.instance.GoldBuddyUpdate();
		if (AchievementsPage.instance)
			AchievementsPage.instance.UpdatePunchLevelCount();
	}

	partial void PunchOpened(int nPunchIndex)
	{
		if (IllustratedBook.instance)
		{
			IllustratedBook.instance.EnablePunchSkin(nPunchIndex);
			IllustratedBook.instance.SetExclamationMarkState(true);
		}
		if (AchievementsPage.instance)
			AchievementsPage.instance.UpdatePunchIllustratedBookCount();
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

	partial void SkinGained()
	{
		if (AchievementsPage.instance)
			AchievementsPage.instance.UpdateSkinIllustratedBookCount();
	}
}
