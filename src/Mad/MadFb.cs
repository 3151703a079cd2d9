/*
 * Implements the shared social interface on top of the Facebook SDK for Unity. It covers
 * initialization, read-permission login followed by a Graph API profile request, link sharing, and
 * app events for tutorial, level, purchase, achievement and leaderboard progress. Each
 * asynchronous operation stores the caller's delegate in a field, and the SDK callback invokes it
 * once and then clears it. Login reports success only after the profile request has filled the
 * user id, name and picture fields. Achievement and leaderboard events get no SDK result, so their
 * delegates are answered with true right away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

namespace Mad {
    public class MadFb : MadSocial {
        protected static GameObject _container;
        protected static MadSocialInterface _instance = null;

        /// <summary>
        /// Set on successful login; until then getAccessToken returns an empty string.
        /// </summary>
        private AccessToken _accesstoken;

        /// <summary>
        /// Profile fields filled by responseUserInfo. They stay empty until a login ends with a
        /// successful profile request.
        /// </summary>
        private string _userId = string.Empty;
        private string _userDisplayName = string.Empty;
        private string _userPicture = string.Empty;

        /// <summary>
        /// Reuses a MadFb already in the scene or creates a GameObject named MadFb. The container
        /// is kept across scene loads, and init runs only on the call that first resolves the
        /// instance.
        /// </summary>
        public static MadSocialInterface instance {
            get {
                bool isCreate = false;
                if (_instance == null) {
                    _instance = FindObjectOfType(typeof(MadFb)) as MadSocialInterface;
                    if (_instance != null) {
                        _container = _instance.gameObject;
                    }
                    isCreate = true;
                }
                if (_instance == null) {
                    _container = new GameObject("MadFb");
                    _instance = (MadSocialInterface)_container.AddComponent(typeof(MadFb));
                    isCreate = true;
                }
                if (isCreate) {
                    DontDestroyOnLoad(_container);
                    ((MadFb)_instance).init();
                }
                return _instance;
            }
        }

        protected override void init() {
        }

        public override string getAccessToken() {
            if (_accesstoken == null) {
                return string.Empty;
            }
            return _accesstoken.TokenString;
        }

        public override string getUserId() {
            return _userId;
        }

        public override string getUserDisplayName() {
            return _userDisplayName;
        }

		public override string GetUserPictureUrl() {
			return _userPicture;
		}

		/// <summary>
		/// If the SDK is already initialized, only ActivateApp is called and the delegate is not
		/// invoked here.
		/// </summary>
		public override void initialized(InitDelegte initDelegate) {
            _initDelegate = initDelegate;
            if (!FB.IsInitialized) {
                FB.Init(InitializedCallback, OnHideUnity);
            } else {
                FB.ActivateApp();
            }
        }

        /// <summary>
        /// Called by FB.Init. It reports whether the SDK ended up initialized, and sends
        /// ActivateApp only on success.
        /// </summary>
        private void InitializedCallback() {
            bool result = false;
            if (FB.IsInitialized) {
                FB.ActivateApp();
                result = true;
            } else {
                Debug.Log("MadFb Failed to Initialize the Facebook SDK");
                result = false;
            }

            if (_initDelegate != null) {
                _initDelegate.Invoke(result);
                _initDelegate = null;
            }
        }

        /// <summary>
        /// Pauses the game by setting Time.timeScale to 0 while the SDK hides it, and restores
        /// normal speed with 1 when the game is shown again.
        /// </summary>
        private void OnHideUnity(bool isGameShown) {
            if (!isGameShown) {
                Time.timeScale = 0;
            } else {
                Time.timeScale = 1;
            }
        }

        public override void login(LoginDelegte loginDelegate) {
            _loginDelegate = loginDelegate;
            // Read permissions requested at login; AuthCallback logs the ones that were granted.
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }

        private void AuthCallback(ILoginResult result) {
		    // On success the login delegate is not called yet: requestUserInfo continues the flow
		    // and responseUserInfo answers it. An error or a cancel answers false here.
		    if (FB.IsLoggedIn) {
                _accesstoken = AccessToken.CurrentAccessToken;
                Debug.Log("Madfb userId:" + _accesstoken.UserId);
                foreach (string perm in _accesstoken.Permissions) {
			        Debug.Log("Madfb fb permission : " + perm);
		        }

                Debug.Log("Madfb login RawResult : " + result.RawResult);
                IDictionary<string, object> resultDict = result.ResultDictionary;
                foreach (KeyValuePair<string, object> pair in resultDict) {
                    Debug.Log("Madfb login result - " + pair.Key + " : " + pair.Value);
                }
                requestUserInfo();
            } else {
			    if (!string.IsNullOrEmpty(result.Error)) {
                    Debug.Log("MadFb login error : " + result.Error);
                } else {
                    Debug.Log("MadFb User cancelled login");
                }
                
                if (_loginDelegate != null) {
                    _loginDelegate.Invoke(false);
                    _loginDelegate = null;
                }
            }
	    }

        private void requestUserInfo() {
            // Asks the Graph API for the current user's profile fields; the response goes to
            // responseUserInfo.
            FB.API("/me?fields=id,name,gender,picture,locale", HttpMethod.GET, responseUserInfo);
        }

        private void responseUserInfo(IGraphResult result) {
            bool success = false;
            if (!String.IsNullOrEmpty(result.Error)) {
                Debug.Log("MadFb requestUserInfo error : " + result.Error);
                success = false;
            } else {
                Debug.Log("Madfb requestUserInfo RawResult : " + result.RawResult);
                IDictionary<string, object> resultDict = result.ResultDictionary;
                foreach(KeyValuePair<string, object> pair in resultDict) {
                    Debug.Log("Madfb requestUserInfo result - " + pair.Key + " : " + pair.Value);
                }

                // The response must contain id and name strings and a picture object holding
                // data.url. A missing key or a different type throws here, before the login
                // delegate is called.
                _userId = (string)resultDict["id"];
                _userDisplayName = (string)resultDict["name"];
                Dictionary<string, object> picturDict = (Dictionary<string, object>)resultDict["picture"];
                Dictionary<string, object> picturDataDict = (Dictionary<string, object>)picturDict["data"];
                _userPicture = (string)picturDataDict["url"];
                success = true;
            }
            
            if (_loginDelegate != null) {
                _loginDelegate.Invoke(success);
                _loginDelegate = null;
            }
        }

        public override void share(string shareURL, ShareDelegte shareDelegate) {
            _shareDelegate = shareDelegate;
            FB.ShareLink(new Uri(shareURL), string.Empty, string.Empty, null, ShareCallback);
        }
        
        private void ShareCallback(IShareResult result) {
            bool success = false;
            // A cancelled share counts as failure even without an error message. A result without
            // a post id still counts as success.
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) {
                Debug.Log("MadFb ShareLink Error: " + result.Error);
                success = false;
            } else if (!string.IsNullOrEmpty(result.PostId)) {
                Debug.Log("MadFb shared content post id :" + result.PostId);
                success = true;
            } else {
                Debug.Log("MadFb ShareLink success!");
                success = true;
            }
            
            if (_shareDelegate != null) {
                _shareDelegate.Invoke(success);
                _shareDelegate = null;
            }
        }

        //튜토리얼 완료
        public override void sendTutorailCompleteEvent(int tutoNumber) {
            var tutparams = new Dictionary<string, object>();
            // The content id is the text tutorial_1 followed by the number, so tutoNumber 3 gives
            // tutorial_13.
            tutparams["fb_content_id"] = "tutorial_1" + tutoNumber;
            tutparams["fb_success"] = "1";
            FB.LogAppEvent(AppEventName.CompletedTutorial, parameters : tutparams);
        }

        //레벨 변경 정보 송신
        public override void sendLevelUpEvent(string id, int level) {
            var ParameterDictionary = new Dictionary<string, object>();
			// The id gets the prefix id_, so id 7 becomes id_7, and the level is sent as an
			// integer parameter.
			ParameterDictionary["fb_content_id"] = "id_" + id;
			ParameterDictionary["fb_level"] = level;
            FB.LogAppEvent("fb_mobile_level_achieved", parameters : ParameterDictionary);
        }
        
        //구매 정보 송신
        public override void sendPurchaseEvent(float price, string currency, string iapSku) {
            var ParameterDictionary = new Dictionary<string, object>();
            ParameterDictionary["mygame_packagename"] = iapSku;
            // Logs the purchase amount and currency, with the sku under a custom parameter.
            FB.LogPurchase(price, currency, ParameterDictionary);
        }

        //업적 정보 송신
        public override void sendAchievement(string achievementName, string achievementId, int step, AchievementDelegte achievementDelegate) {
            var ParameterDictionary = new Dictionary<string, object>();
            ParameterDictionary["fb_content_id"] = achievementName;
            ParameterDictionary["fb_level"] = step;

            _achievementDelegate = achievementDelegate;

            // The step is also passed as the event's value to sum.
            FB.LogAppEvent("fb_mobile_achievement_unlocked", step, ParameterDictionary);
            // The SDK gives no result for app events, so the coroutine answers the delegate with
            // true. A coroutine runs up to its first yield inside StartCoroutine, so the delegate
            // fires before this method returns.
            StartCoroutine(achievementCallback());
		}

        //업적 정보 송신결과가 없기에 콜백없이 바로보냄
        private IEnumerator achievementCallback() {
            if (_achievementDelegate != null) {
                _achievementDelegate.Invoke(true);
                _achievementDelegate = null;
            }
            yield return null;
        }

        //리더보드 정보 송신
        public override void sendLeaderboard(string leaderBoardName, string leaderBoardId, int score, LeaderboardDelegte leaderboardDelegte) {
            var ParameterDictionary = new Dictionary<string, object>();
            ParameterDictionary["fb_content_id"] = leaderBoardName;

            _leaderboardDelegate = leaderboardDelegte;
            // The score is logged as the value of an event named LeaderBoard, with the board name
            // as content id.
            FB.LogAppEvent("LeaderBoard", score, ParameterDictionary);
            // As with achievements, the delegate is answered with true before this method returns.
            StartCoroutine(leaderboardCallback());
        }

        //리더보드 정보 송신결과가 없기에 콜백없이 바로보냄
        private IEnumerator leaderboardCallback() {
            if (_leaderboardDelegate != null) {
                _leaderboardDelegate.Invoke(true);
                _leaderboardDelegate = null;
            }
            yield return null;
        }
    }
}
