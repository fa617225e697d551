// Stand-in for Google Mobile Ads (AdMob), an ad service not rebuilt here: an interstitial loads at
// once and showing it prints that it shows.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Show() => Debug.Log("AdMob interstitial " + adUnitId + " shows");
	}

	public class BannerView { }
}
