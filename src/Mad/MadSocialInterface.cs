/*
 * Declares the abstract contract that a social-platform backend must fulfil as a Unity component:
 * sign-in, sharing, analytics events, achievements and leaderboards. Asynchronous operations take
 * a callback that reports success as a bool, or hands back the loaded achievement and score arrays
 * from Unity's SocialPlatforms types. The protected fields give subclasses a place to keep the
 * pending callback until the result arrives. init is protected, so setup belongs to the subclass's
 * own creation path.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

namespace Mad {
    public abstract class MadSocialInterface : MonoBehaviour {
        public delegate void InitDelegte(bool ok);
        public delegate void LoginDelegte(bool ok);
        public delegate void ShareDelegte(bool ok);
        public delegate void AchievementDelegte(bool ok);
        public delegate void LeaderboardDelegte(bool ok);
        public delegate void LoadAchievementInfoDelegte(IAchievement[] achievementInfo);
        public delegate void LoadLeaderboardInfoDelegte(IScore[] leaderboardInfo);

        /// <summary>
        /// Each field holds one delegate reference per operation type. Plain assignment of a newer
        /// callback replaces an earlier one that is still waiting unless the subclass combines them
        /// with +=.
        /// </summary>
        protected InitDelegte _initDelegate = null;
        protected LoginDelegte _loginDelegate = null;
        protected ShareDelegte _shareDelegate = null;
        protected AchievementDelegte _achievementDelegate = null;
        protected LeaderboardDelegte _leaderboardDelegate = null;
        protected LoadAchievementInfoDelegte _loadAchievementInfoDelegate = null;
        protected LoadLeaderboardInfoDelegte _loadLeaderboardInfoDelegate = null;

        protected abstract void init();

        public abstract string getAccessToken();
        public abstract string getUserId();
        public abstract string getUserDisplayName();

        public abstract string GetUserPictureUrl();

        public abstract void initialized(InitDelegte initDelegate);

        public abstract void login(LoginDelegte loginDelegate);
        public abstract void logOut();
        public abstract void share(string shareURL, ShareDelegte shareDelegate);

        public abstract void sendTutorailCompleteEvent(int tutoNumber);
        public abstract void sendLevelUpEvent(string id, int level);
        public abstract void sendPurchaseEvent(float price, string currency, string iapSku);

        public abstract void sendAchievement(string achievementName, string achievementId, int step, AchievementDelegte achievementDelegate);
        public abstract void laodAchievementInfo(LoadAchievementInfoDelegte loadAchievementInfoDelegate);

        /// <summary>
        /// score is an int, so fractional or long-valued scores must be converted before they are
        /// passed in.
        /// </summary>
        public abstract void sendLeaderboard(string leaderBoardName, string leaderBoardId, int score, LeaderboardDelegte leaderboardDelegte);
        public abstract void laodLeaderboardInfo(string leaderBoardId, LoadLeaderboardInfoDelegte loadLeaderboardInfoDelegate);

        public abstract void showAchievementUi();
        public abstract void showLeaderboardUi();
        /// <summary>
        /// The overload without an id leaves the choice of board to the implementation.
        /// </summary>
        public abstract void showLeaderboardUi(string leaderBoardId);
    }
}
