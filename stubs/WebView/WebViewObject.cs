// Stands in for the unity-webview plug-in's WebViewObject (the Init(cb, transparent, ua, err, ld,
// enableWKWebView) API): LoadURL loads the page and reports it loaded (the ld callback with the
// URL) on the next frame; the view keeps its URL and visibility.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	Action<string> _onLoaded;
	public string url;
	public bool visibility;

	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false) {
		_onLoaded = ld;
	}

	public void SetMargins(int left, int top, int right, int bottom) {
	}

	public void SetCenterPositionWithScale(Vector2 center, Vector2 scale) {
	}

	public void LoadURL(string url) {
		this.url = url;
		MainThread.Post(() => {
			if (this != null && _onLoaded != null) _onLoaded(url);
		});
	}

	public void SetVisibility(bool v) {
		visibility = v;
	}
}
