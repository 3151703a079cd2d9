/*
 * Implements the shared social interface on top of the Google Play Games plugin. It configures and
 * activates the platform, signs in and keeps the server auth code as the access token. It also
 * forwards achievements and leaderboard scores, loads both, and opens the native achievement and
 * leaderboard screens. Each request stores its delegate in a field that the plugin's callback
 * invokes once and clears, so a second request of the same kind made before the answer replaces
 * the first delegate. The UI methods sign in first when needed and open the screen only if that
 * login succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace Mad {
	public class MadGpg : MadSocial {
		protected static GameObject _container;
		protected static MadSocialInterface _instance = null;
        
		/// <summary>
		/// Server auth code from the last successful login, returned by getAccessToken; it is empty
		/// before that.
		/// </summary>
		string _authcode = string.Empty;
        
		/// <summary>
		/// Reuses a MadGpg already in the scene or creates a persistent GameObject named MadGpg,
		/// and runs init only on the call that first resolves the instance.
		/// </summary>
		public static MadSocialInterface instance {
			get {
				bool isCreate = false;
				if (_instance == null) {
					_instance = FindObjectOfType(typeof(MadGpg)) as MadSocialInterface;
					if (_instance != null) {
						_container = _instance.gameObject;
					}
					isCreate = true;
				}
				if (_instance == null) {
					_container = new GameObject("MadGpg");
					_instance = (MadSocialInterface)_container.AddComponent(typeof(MadGpg));
					isCreate = true;
				}
				if (isCreate) {
					DontDestroyOnLoad(_container);
					((MadGpg)_instance).init();
				}
				return _instance;
			}
		}

        protected override void init() {
        }

		public override string getAccessToken() {
			return _authcode;
		}
        
		/// <summary>
		/// The user id, display name and picture url are read live from the platform rather than
		/// stored here.
		/// </summary>
		public override string getUserId() {
			return PlayGamesPlatform.Instance.GetUserId();
		}
        
		public override string getUserDisplayName() {
			return PlayGamesPlatform.Instance.GetUserDisplayName();
		}
		
		public override string GetUserPictureUrl() {
			return PlayGamesPlatform.Instance.GetUserImageUrl();
		}
        
		public override void initialized(InitDelegte initDelegate) {
			_initDelegate = initDelegate;

			// Builds a default client configuration, then activates the platform; DebugLogEnabled
			// turns on the plugin's logging.
			PlayGamesClientConfiguration clientConfig = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(clientConfig);

            PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
            
			// The platform gives no initialization result, so the coroutine reports true to the
			// delegate at once, before this method returns.
			StartCoroutine(initializedCallback());
		}
        
		// 초기화에 대한 결과가 없기에 콜백없이 바로보냄
		private IEnumerator initializedCallback() {
			if (_initDelegate != null) {
				_initDelegate.Invoke(true);
				_initDelegate = null;
			}
			yield return null;
		}
        
		public override void login(LoginDelegte loginDelegate) {
			_loginDelegate = loginDelegate;
			PlayGamesPlatform.Instance.Authenticate(loginCallback);
		}
        
		private void loginCallback(bool success) {
			Debug.Log("MadGpg loginCallback " + success);
			if (!success) {
				if (_loginDelegate != null) {
					_loginDelegate.Invoke(false);
					_loginDelegate = null;
				}
				return;
			}
            
            // The auth code is read only after a successful authentication and overwrites any
            // earlier one.
            _authcode = PlayGamesPlatform.Instance.GetServerAuthCode();
            Debug.Log("MadGpg loginCallback authcode received");
			if (_loginDelegate != null) {
				_loginDelegate.Invoke(true);
				_loginDelegate = null;
			}
		}
        
		public override void logOut() {
			// Signs out of the platform; the stored auth code is left as it was.
			PlayGamesPlatform.Instance.SignOut();
		}

        //업적
		public override void sendAchievement(string achievementName, string achievementId, int step, AchievementDelegte achievementDelegate) {
			_achievementDelegate = achievementDelegate;
            
			Achievement achievement = PlayGamesPlatform.Instance.GetAchievement(achievementId);
			// Incremental achievements advance by step. Others, and one the platform has not loaded,
			// are reported at 100 percent, which unlocks them, and step is not used for them.
			if (achievement != null && achievement.IsIncremental) {
				PlayGamesPlatform.Instance.IncrementAchievement(achievementId, step, (success) => {
                    if (_achievementDelegate != null) {
                        _achievementDelegate.Invoke(success);
                        _achievementDelegate = null;
                    }
				});
			} else {
				PlayGamesPlatform.Instance.ReportProgress(achievementId, 100f, (success) => {
                    if (_achievementDelegate != null) {
                        _achievementDelegate.Invoke(success);
                        _achievementDelegate = null;
                    }
				});
			}
		}

        //업적 정보를 불러옴 
        public override void laodAchievementInfo(LoadAchievementInfoDelegte loadAchievementInfoDelegate) {
            _loadAchievementInfoDelegate = loadAchievementInfoDelegate;
            
			PlayGamesPlatform.Instance.LoadAchievements((achievementInfo) => {
                if (_loadAchievementInfoDelegate != null) {
                    _loadAchievementInfoDelegate.Invoke(achievementInfo);
                    _loadAchievementInfoDelegate = null;
                }
			});
        }

        //리더보드 점수 송신
        public override void sendLeaderboard(string leaderBoardName, string leaderBoardId, int score, LeaderboardDelegte leaderboardDelegte) {
			_leaderboardDelegate = leaderboardDelegte;
            
			// The score goes to the board given by leaderBoardId; the name argument is not sent.
			PlayGamesPlatform.Instance.ReportScore(score, leaderBoardId, (success) => {
                if ( _leaderboardDelegate != null) {
					_leaderboardDelegate.Invoke(success);
					_leaderboardDelegate = null;
				}
            });
        }

        //리더보드 순위 부름
		public override void laodLeaderboardInfo(string leaderBoardId, LoadLeaderboardInfoDelegte loadLeaderboardInfoDelegate) {
			_loadLeaderboardInfoDelegate = loadLeaderboardInfoDelegate;

			PlayGamesPlatform.Instance.LoadScores(leaderBoardId, (leaderboardInfo) => {
                if (_loadLeaderboardInfoDelegate != null) {
                    _loadLeaderboardInfoDelegate.Invoke(leaderboardInfo);
                    _loadLeaderboardInfoDelegate = null;
                }
            });            
        }

        //업적 ui 표시
        public override void showAchievementUi() {
			// When the user is not signed in, login runs first with a callback that opens the
			// screen only on success, so a failed login shows nothing. That login also replaces
			// any pending login delegate.
			if (!PlayGamesPlatform.Instance.IsAuthenticated()) {
                login(loginCallbackForShowAchievementUi);
				return;
			}
			PlayGamesPlatform.Instance.ShowAchievementsUI();
        }

		private void loginCallbackForShowAchievementUi(bool success) {
            if(success) {
                PlayGamesPlatform.Instance.ShowAchievementsUI();
            }
        }

        //리더보드 ui 표시
		public override void showLeaderboardUi() {
			if (!PlayGamesPlatform.Instance.IsAuthenticated()) {
                login(loginCallbackForShowLeaderboardUi);
				return;
			}
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }

        //세부 리더보드 ui 표시
		public override void showLeaderboardUi(string leaderBoardId) {
			if (!PlayGamesPlatform.Instance.IsAuthenticated()) {
                // The lambda captures leaderBoardId, so the specific board opens after the login
                // completes.
                login((success) => {
                    loginCallbackForShowLeaderboardUi2(success, leaderBoardId);
                });
				return;
			}
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
		}

		private void loginCallbackForShowLeaderboardUi(bool success) {
            if(success) {
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
            }
        }

		private void loginCallbackForShowLeaderboardUi2(bool success, string leaderBoardId) {
            if(success) {
			    PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
            }
        }
	}
}
