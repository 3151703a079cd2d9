// Stands in for UnityEngine.Social and UnityEngine.SocialPlatforms (Game Center on iOS): the social
// API of the active platform (Play Games once activated, else the local Game Center platform, to
// which this code reports nothing). The interfaces are declared here because the engine stand-in
// does not carry them; only the members the code reaches.
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface IScore {
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
	}

	public interface ISocialPlatform {
		void ShowAchievementsUI();
	}
}

namespace UnityEngine.SocialPlatforms.Impl {
	public class Achievement : IAchievement {
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
		public Achievement(string id, double percentCompleted) { this.id = id; this.percentCompleted = percentCompleted; }
	}

	public class Score : IScore {
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public string userID { get; private set; }
		public Score(string leaderboardID, long value, string userID) { this.leaderboardID = leaderboardID; this.value = value; this.userID = userID; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform : ISocialPlatform {
		// Headless, a screen is its content on the log.
		public void ShowAchievementsUI() {
			Debug.Log("Game Center achievements: none reported");
		}
	}
}

namespace UnityEngine {
	public static partial class Social {
		static ISocialPlatform _active;

		static Social() {
			EngineLoop.OnReset += () => _active = null;
		}

		public static ISocialPlatform Active {
			get {
				if (_active == null) _active = new SocialPlatforms.GameCenter.GameCenterPlatform();
				return _active;
			}
			set { _active = value; }
		}

		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}
	}
}
