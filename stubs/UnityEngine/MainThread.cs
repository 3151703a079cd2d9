// The engine stand-in's main-thread delivery, shared by the stand-ins of the outside services (store,
// sign-in, ads, web view, IGAWorks): an answer that a service gives later is posted here from any thread
// and delivered on the main thread at the end of the next frame, as Unity plug-ins answer; answers still
// waiting when the scene ends are dropped.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	internal static class MainThread {
		static readonly List<Action> _posted = new List<Action>();

		static MainThread() {
			EngineLoop.OnFrame += Run;
			EngineLoop.OnReset += () => { lock (_posted) _posted.Clear(); };
		}

		public static void Post(Action action) {
			lock (_posted) _posted.Add(action);
		}

		static void Run() {
			Action[] actions;
			lock (_posted) {
				actions = _posted.ToArray();
				_posted.Clear();
			}
			foreach (Action action in actions) {
				action();
			}
		}
	}
}
