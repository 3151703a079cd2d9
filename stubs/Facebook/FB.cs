// Stands in for the Facebook SDK for Unity (Facebook.Unity): initialises, logs in the local player
// (id from env PLAYER_ID, default g00000000000000000001) with the asked read permissions, answers
// the Graph path /me from that player, shares links and keeps the logged app events for the run.
// Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult {
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IShareResult : IResult { string PostId { get; } }

	class Result : ILoginResult, IGraphResult, IShareResult {
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
		public string RawResult { get { return JsonSerializer.Serialize(ResultDictionary); } }
		public bool Cancelled { get; set; }
		public string PostId { get; set; }
	}

	public class AccessToken {
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	public static class AppEventName {
		public const string CompletedTutorial = "fb_mobile_tutorial_completion";
	}

	public static class FB {
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
		public static readonly List<string> LoggedEvents = new List<string>();

		static FB() {
			EngineLoop.OnReset += () => { IsInitialized = false; AccessToken.CurrentAccessToken = null; LoggedEvents.Clear(); };
		}

		static string PlayerId() { return Environment.GetEnvironmentVariable("PLAYER_ID") ?? "g00000000000000000001"; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null) {
			// onHideUnity is never called, since no Facebook screen is shown here. The SDK calls
			// it when its dialogs cover the game.
			MainThread.Post(() => { IsInitialized = true; if (onInitComplete != null) onInitComplete(); });
		}

		public static void ActivateApp() {
			LoggedEvents.Add("fb_mobile_activate_app");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) {
			List<string> granted = (permissions ?? new string[0]).ToList();
			MainThread.Post(() => {
				Result result = new Result();
				if (!IsInitialized) {
					result.Error = "FB.Init has not been called";
				} else {
					// Every asked permission is granted, and the result never comes back
					// Cancelled, because no login dialog is shown. In the Facebook SDK, the player
					// can decline permissions or cancel the login.
					AccessToken.CurrentAccessToken = new AccessToken { UserId = PlayerId(), TokenString = "token-" + PlayerId(), Permissions = granted };
					result.ResultDictionary["user_id"] = PlayerId();
					result.ResultDictionary["granted_permissions"] = string.Join(",", granted);
				}
				if (callback != null) callback(result);
			});
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null) {
			MainThread.Post(() => {
				Result result = new Result();
				if (!IsLoggedIn) {
					result.Error = "not logged in";
				} else if (method == HttpMethod.GET && query.Split('?')[0] == "/me") {
					result.ResultDictionary["id"] = PlayerId();
					result.ResultDictionary["name"] = "Player " + PlayerId();
					result.ResultDictionary["picture"] = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", string.Empty } } } };
				} else {
					result.Error = "unknown path " + query;
				}
				if (callback != null) callback(result);
			});
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null) {
			MainThread.Post(() => {
				Result result = new Result();
				if (!IsLoggedIn) result.Error = "not logged in";
				else result.PostId = PlayerId() + "_" + Guid.NewGuid().ToString("N");
				if (callback != null) callback(result);
			});
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
			LoggedEvents.Add(logEvent + " " + valueToSum + " " + JsonSerializer.Serialize(parameters));
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) {
			LoggedEvents.Add("fb_mobile_purchase " + logPurchase + " " + currency + " " + JsonSerializer.Serialize(parameters));
		}
	}
}
