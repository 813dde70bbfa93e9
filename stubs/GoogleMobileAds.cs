// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an interstitial that loads at
// once and prints that it was shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() { Console.WriteLine("[Google Mobile Ads] interstitial " + adUnitId + " shown"); }
		public void Destroy() { loaded = false; }
	}
}
