// Plain stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt here): it logs the ad it
// would show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView {
		readonly AdPosition position;
		public BannerView (AdPosition position) { this.position = position; }
		public void LoadAd (AdRequest request) { Debug.Log ("Ad: banner shown at " + position); }
	}

	public class InterstitialAd {
		bool loaded;
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () => loaded;
		public void Show () {
			Debug.Log ("Ad: interstitial shown");
			loaded = false;
		}
	}
}
