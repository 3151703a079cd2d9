// Stands in for the IGAWorks SDK calls that src/DsIgaworks.cs makes, and nothing more: the session
// start for a user, and the notice pop-up asked for by its space key, which shows and is closed on the
// next frame (true; false when the session was not started).
using System;
using UnityEngine;

public static class IgaworksPlugin {
	static string _userId;
	static bool _started;

	static IgaworksPlugin() {
		EngineLoop.OnReset += () => { _userId = null; _started = false; };
	}

	public static void StartApplication(string userId) {
		_userId = userId;
		_started = true;
	}

	public static void ShowPopUp(string spaceKey, Action<bool> closed) {
		bool shown = _started;
		if (shown) Debug.Log("IGAWorks pop-up shown: " + spaceKey + " for " + _userId);
		MainThread.Post(() => closed(shown));
	}
}
