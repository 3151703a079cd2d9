// Stands in for Unity Ads (UnityEngine.Advertisements, the Advertisement.Show/ShowOptions API):
// once initialised, a placement is ready; a shown ad plays and reports Finished on the next frame.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get; private set; }

		static Advertisement() {
			EngineLoop.OnReset += () => { isInitialized = false; isShowing = false; };
		}

		public static void Initialize(string gameId) {
			MainThread.Post(() => isInitialized = true);
		}

		public static bool IsReady(string placementId) { return isInitialized && !isShowing; }

		public static void Show(string placementId, ShowOptions options) {
			ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
			if (result == ShowResult.Finished) {
				isShowing = true;
				Debug.Log("Unity Ads placement shown: " + placementId);
			}
			MainThread.Post(() => {
				isShowing = false;
				if (options != null && options.resultCallback != null) options.resultCallback(result);
			});
		}
	}
}
