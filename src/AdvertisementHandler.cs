using UnityEngine;
using UnityEngine.SceneManagement;
using AudienceNetwork;
using GoogleMobileAds.Api;

/// <summary>
/// Shows an interstitial in scene 2 at most once per timeBetweenAds, falling back to Google Mobile
/// Ads when Audience Network fails.
/// </summary>
public class AdvertisementHandler : MonoBehaviour {

	private AudienceNetwork.InterstitialAd interstitialAd;

	private bool isLoaded;
	private bool showGoogleOne = false;

	/// <summary>
	/// 480 seconds between showings.
	/// </summary>
	private int timeBetweenAds = 60*8;
	private bool shouldShow = true;
	private bool tryAgain = true;
	GoogleMobileAds.Api.InterstitialAd googleInterstitial;
	private static string mAdUnitId = "YOUR_AD_UNIT_ID";
	// Use this for initialization
	void Start () {
		// Survives scene loads so the timer and flags last across levels.
		DontDestroyOnLoad(this);
		InvokeRepeating ("ReEnableAds", timeBetweenAds, timeBetweenAds);
	
	}

	void OnEnable()
	{
	
	}

	// Update is called once per frame
	void Update () {
		if (!isLoaded && shouldShow) {
			if (SceneManager.GetActiveScene ().buildIndex == 2 && tryAgain) {
				// Cleared so a failed or pending load is not requested again every frame until
				// ReEnableAds.
				tryAgain = false;
				LoadInterstitial ();
			}
		}

		if (SceneManager.GetActiveScene ().buildIndex == 2 && isLoaded && shouldShow) {
			shouldShow = false;
			ShowInterstitial ();
			DestroyAd ();
		}

		if (showGoogleOne) {
			if (googleInterstitial.IsLoaded ()) {
				if (SceneManager.GetActiveScene ().buildIndex == 2) {
					showGoogleOne = false;
					shouldShow = false;
					googleInterstitial.Show ();
					if (googleInterstitial != null)
					{
						googleInterstitial.Destroy();
					}
				}
			}
		}

	}

	void ReEnableAds()
	{
		shouldShow = true;
		tryAgain = true;
	}



	public void LoadInterstitial(){
		interstitialAd = new AudienceNetwork.InterstitialAd ("YOUR_PLACEMENT_ID");
		interstitialAd.Register (gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		interstitialAd.InterstitialAdDidLoad = (delegate() {
			isLoaded = true;
		});
		interstitialAd.InterstitialAdDidFailWithError = (delegate(string error) {
			// On failure the failed ad is disposed, the Google ad is requested and Update shows it
			// once it has loaded.
			DestroyAd();
			showGoogleOne = true;
			RequestInterstitial();
		});
		interstitialAd.InterstitialAdWillLogImpression = (delegate() {
		});
		interstitialAd.InterstitialAdDidClick = (delegate() {
		});

		// Initiate the request to load the ad.
		interstitialAd.LoadAd();
	}

	public void ShowInterstitial(){
		if (isLoaded) {
			interstitialAd.Show ();
			isLoaded = false;
		} 
		else 
		{
		}
	}

	private void DestroyAd()
	{
		if (interstitialAd != null) {
			interstitialAd.Dispose ();
		}
	}

	private void RequestInterstitial()
	{
		googleInterstitial = new GoogleMobileAds.Api.InterstitialAd(mAdUnitId);

		AdRequest request = new AdRequest.Builder()
			.Build();
		googleInterstitial.LoadAd (request);
	}

}
