// Stand-in for the Audience Network plug-in (AudienceNetwork.InterstitialAd), compiled with the
// callback delegates in src/AudienceNetwork: an interstitial that loads at once, or fails while
// FailLoads is on, and prints that it was shown.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class InterstitialAd
	{
		/// <summary>Set by a test only: every load fails, so the Google fallback runs.</summary>
		public static bool FailLoads;

		readonly string placementId;

		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
		public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
		public FBInterstitialAdBridgeCallback InterstitialAdDidClick;

		public InterstitialAd(string placementId) { this.placementId = placementId; }

		public void Register(GameObject gameObject) { }

		public void LoadAd()
		{
			if (FailLoads) InterstitialAdDidFailWithError("no fill");
			else InterstitialAdDidLoad();
		}

		public void Show()
		{
			Console.WriteLine("[Audience Network] interstitial " + placementId + " shown");
			InterstitialAdWillLogImpression();
		}

		public void Dispose() { }
	}
}
