// Stands in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): signs in
// a local player whose id comes from env PLAYER_ID (default g00000000000000000001); achievements
// and leaderboard scores are kept by id for the run. Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public class Achievement {
		public string Id;
		public bool IsIncremental, IsUnlocked;
		public int CurrentSteps, TotalSteps;
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform _instance;
		public static bool DebugLogEnabled;
		bool _authenticated;
		readonly Dictionary<string, Achievement> _achievements = new Dictionary<string, Achievement>();
		readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

		static PlayGamesPlatform() {
			EngineLoop.OnReset += () => _instance = null;
		}

		public static PlayGamesPlatform Instance {
			get {
				if (_instance == null) _instance = new PlayGamesPlatform();
				return _instance;
			}
		}

		/// <summary>
		/// The configuration argument is ignored in this stub. A fresh instance replaces any
		/// earlier one, which drops the achievements and scores it held. The real plug-in applies
		/// the configuration it is given.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			_instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		static string PlayerId() { return Environment.GetEnvironmentVariable("PLAYER_ID") ?? "g00000000000000000001"; }

		/// <summary>
		/// Sign-in always succeeds on the next frame, with no sign-in flow. The real plug-in signs
		/// in through Google Play services and can report failure.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			MainThread.Post(() => { _authenticated = true; callback(true); });
		}

		public bool IsAuthenticated() { return _authenticated; }
		public void SignOut() { _authenticated = false; }
		public string GetUserId() { return _authenticated ? PlayerId() : "0"; }
		public string GetUserDisplayName() { return _authenticated ? "Player " + PlayerId() : string.Empty; }
		public string GetUserImageUrl() { return string.Empty; }
		public string GetServerAuthCode() { return _authenticated ? "authcode-" + PlayerId() : null; }

		// An achievement is kept from the first time its id is asked for (a standard one, locked).
		public Achievement GetAchievement(string id) {
			Achievement a;
			if (!_achievements.TryGetValue(id, out a)) _achievements[id] = a = new Achievement { Id = id };
			return a;
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback) {
			Achievement a = GetAchievement(id);
			bool ok = _authenticated && a.IsIncremental;
			if (ok) {
				a.CurrentSteps = Math.Min(a.TotalSteps, a.CurrentSteps + steps);
				a.IsUnlocked = a.CurrentSteps >= a.TotalSteps;
			}
			MainThread.Post(() => callback(ok));
		}

		public void ReportProgress(string id, double progress, Action<bool> callback) {
			bool ok = _authenticated;
			if (ok && progress >= 100) GetAchievement(id).IsUnlocked = true;
			MainThread.Post(() => callback(ok));
		}

		public void LoadAchievements(Action<IAchievement[]> callback) {
			IAchievement[] list = _achievements.Values.Select(a => (IAchievement)new UnityEngine.SocialPlatforms.Impl.Achievement(a.Id, a.IsUnlocked ? 100 : 0)).ToArray();
			MainThread.Post(() => callback(list));
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			bool ok = _authenticated;
			// The higher score is always kept, whatever the leaderboard's sort order. A real
			// leaderboard can be set so that lower scores rank better.
			if (ok && (!_scores.ContainsKey(board) || _scores[board] < score)) _scores[board] = score;
			MainThread.Post(() => callback(ok));
		}

		public void LoadScores(string board, Action<IScore[]> callback) {
			IScore[] list = _scores.ContainsKey(board) ? new IScore[] { new UnityEngine.SocialPlatforms.Impl.Score(board, _scores[board], PlayerId()) } : new IScore[0];
			MainThread.Post(() => callback(list));
		}

		// Headless, a screen is its content on the log.
		public void ShowAchievementsUI() {
			Debug.Log("Play Games achievements: " + string.Join(", ", _achievements.Values.Select(a => a.Id + (a.IsUnlocked ? " (unlocked)" : ""))));
		}

		public void ShowLeaderboardUI() {
			Debug.Log("Play Games leaderboards: " + string.Join(", ", _scores.Select(s => s.Key + " " + s.Value)));
		}

		public void ShowLeaderboardUI(string board) {
			Debug.Log("Play Games leaderboard " + board + ": " + (_scores.ContainsKey(board) ? _scores[board].ToString() : "no score"));
		}
	}
}
