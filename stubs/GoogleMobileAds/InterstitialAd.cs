// Stands in for the Google Mobile Ads plug-in (GoogleMobileAds.Api, the InterstitialAd/AdRequest
// API of its older releases): an interstitial loads on the next frame, shows when asked and is
// closed on the frame after (OnAdClosed).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		readonly string _adUnitId;
		bool _loaded, _destroyed;

		public InterstitialAd(string adUnitId) {
			_adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			MainThread.Post(() => {
				if (_destroyed) return;
				_loaded = true;
				if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return _loaded && !_destroyed; }

		public void Show() {
			if (!IsLoaded()) return;
			_loaded = false;
			Debug.Log("Interstitial ad shown: " + _adUnitId);
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			MainThread.Post(() => { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); });
		}

		public void Destroy() {
			_destroyed = true;
			_loaded = false;
		}
	}
}
