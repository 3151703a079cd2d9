/*
 * Provides a do-nothing social provider that reports success without contacting any service.
 * Getters return empty strings, and calls that take no callback do nothing. Each call that takes a
 * callback first stores it in an inherited field. It then starts a coroutine that invokes the
 * callback once, with true, or with null for the load-info calls, and clears the field. Unity runs
 * a coroutine up to its first yield inside StartCoroutine, so the callback fires before the
 * calling method returns.
 */
using UnityEngine;
using Mad;
using System.Collections;

namespace Mad
{
	public class MadSocial : MadSocialInterface{

		public MadSocial():
		base(){
		}

		protected override void init ()
		{
			// do nothing.
		}	

		/// <summary>
		/// Every user-info getter returns an empty string, never null, so callers can log or
		/// concatenate the result without a null check.
		/// </summary>
		public override string getAccessToken(){
			return string.Empty;
		}

		public override string getUserId ()
		{
			return string.Empty;
		}

		public override string getUserDisplayName ()
		{
			return string.Empty;
		}

		public override string GetUserPictureUrl ()
		{
			return string.Empty;
		}

		public override void initialized (InitDelegte initDelegate)
		{
			// The field must be set before StartCoroutine, because initializedCallback reads the
			// field rather than a parameter; in the other order it would read the old value,
			// normally null, and never call the new one.
			_initDelegate = initDelegate;
			StartCoroutine(initializedCallback());
		}
		
		private IEnumerator initializedCallback()
		{
			// A null callback is simply skipped; clearing the field after the call means each
			// stored callback runs at most once.
			if (_initDelegate != null) {
				_initDelegate(true);
				_initDelegate = null;
			}
			// The yield only ends the iterator; by now the callback has already run, synchronously
			// inside StartCoroutine.
			yield return null;
		}

		public override void login (LoginDelegte loginDelegate)
		{
			_loginDelegate = loginDelegate;
			StartCoroutine(loginCallback());
		}

		public override void logOut ()
		{
			// do nothing.
		}

		private IEnumerator loginCallback()
		{
			if (_loginDelegate != null) {
				_loginDelegate(true);
				_loginDelegate = null;
			}
			yield return null;
		}

		public override void share (string shareURL, ShareDelegte shareDelegate)
		{
			_shareDelegate = shareDelegate;
			StartCoroutine(sharedCallback());
		}
		
		private IEnumerator sharedCallback()
		{
			if (_shareDelegate != null) {
				_shareDelegate(true);
				_shareDelegate = null;
			}
			yield return null;
		}

		public override void sendTutorailCompleteEvent(int tutoNumber){
			// do nothing.
		}

		public override void sendLevelUpEvent (string id, int level)
		{
			// do nothing.
		}
		
		public override void sendPurchaseEvent (float price, string currency, string iapSku)
		{
			// do nothing.
		}

		
		public override void sendAchievement (string achievementName, string achievementId, int step, AchievementDelegte achievementDelegate)
		{
			_achievementDelegate = achievementDelegate;
			StartCoroutine(sendAchievementCallback());
		}
		
		private IEnumerator sendAchievementCallback()
		{
			if (_achievementDelegate != null) {
				_achievementDelegate(true);
				_achievementDelegate = null;
			}
			yield return null;
		}

		public override void laodAchievementInfo (LoadAchievementInfoDelegte loadAchievementInfoDelegate){
			_loadAchievementInfoDelegate = loadAchievementInfoDelegate;
			StartCoroutine(loadAchievementInfoCallback());
		}
		
		private IEnumerator loadAchievementInfoCallback()
		{
			if (_loadAchievementInfoDelegate != null) {
				// Load calls hand back null instead of an info object, so their callers must
				// handle a null result.
				_loadAchievementInfoDelegate(null);
				_loadAchievementInfoDelegate = null;
			}
			yield return null;
		}

		
		public override void sendLeaderboard (string leaderBoardName, string leaderBoardId, int score, LeaderboardDelegte leaderboardDelegte)
		{
			_leaderboardDelegate = leaderboardDelegte;
			StartCoroutine(sendLeaderboardCallback());
		}
		
		private IEnumerator sendLeaderboardCallback()
		{
			if (_leaderboardDelegate != null) {
				_leaderboardDelegate(true);
				_leaderboardDelegate = null;
			}
			yield return null;
		}
		
		public override void laodLeaderboardInfo (string leaderBoardId, LoadLeaderboardInfoDelegte loadLeaderboardInfoDelegate){
			_loadLeaderboardInfoDelegate = loadLeaderboardInfoDelegate;
			StartCoroutine(loadLeaderboardInfoCallback());
		}
		
		private IEnumerator loadLeaderboardInfoCallback()
		{
			if (_loadLeaderboardInfoDelegate != null) {
				_loadLeaderboardInfoDelegate(null);
				_loadLeaderboardInfoDelegate = null;
			}
			yield return null;
		}

		/// <summary>
		/// The UI methods show nothing and report nothing back.
		/// </summary>
		public override void showAchievementUi ()
		{
			// do nothing.
		}
		
		public override void showLeaderboardUi ()
		{
			// do nothing.
		}
		
		public override void showLeaderboardUi (string leaderBoardId)
		{
			// do nothing.
		}

	}
}
