using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// A banner at the bottom from the start, and an interstitial each time a result shows.
/// </summary>
public class AdsControl : MonoBehaviour {

	public static AdsControl Instance;
	private InterstitialAd interstitial;

	void Awake () {
		Instance = this;
		interstitial = new InterstitialAd ();
		interstitial.LoadAd (new AdRequest ());
	}

	public void ShowBanner ()
	{
		new BannerView (AdPosition.Bottom).LoadAd (new AdRequest ());
	}

	public void showAds ()
	{
		if (interstitial.IsLoaded ())
			interstitial.Show ();
		interstitial.LoadAd (new AdRequest ());
	}
}
