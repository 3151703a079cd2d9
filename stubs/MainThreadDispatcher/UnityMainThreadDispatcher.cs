// Stands in for the UnityMainThreadDispatcher helper script: a component that runs coroutines
// handed to it from any thread on the main thread, during a frame (its Update).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour {
	static UnityMainThreadDispatcher _instance;
	readonly Queue<IEnumerator> _queue = new Queue<IEnumerator>();

	// Safe from a worker thread: only reads the instance that Awake set.
	public static UnityMainThreadDispatcher Instance() {
		UnityMainThreadDispatcher instance = _instance;
		if (ReferenceEquals(instance, null)) {
			throw new Exception("UnityMainThreadDispatcher is not in the scene");
		}
		return instance;
	}

	void Awake() {
		_instance = this;
	}

	void OnDestroy() {
		if (ReferenceEquals(_instance, this)) {
			_instance = null;
		}
	}

	public void Enqueue(IEnumerator action) {
		lock (_queue) {
			_queue.Enqueue(action);
		}
	}

	void Update() {
		while (true) {
			IEnumerator action;
			lock (_queue) {
				if (_queue.Count == 0) {
					return;
				}
				action = _queue.Dequeue();
			}
			StartCoroutine(action);
		}
	}
}
