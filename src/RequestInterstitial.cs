using UnityEngine;
using GoogleMobileAds.Api;

public class RequestInterstitial : MonoBehaviour {

	public string adUnitId;
	public string videoAdUnitId;
	private InterstitialAd interstitial;
	private InterstitialAd video;
	private AdRequest request;

	public void LoadInterstitial(){
		interstitial = new InterstitialAd(adUnitId);
		request = new AdRequest.Builder().Build ();
		interstitial.LoadAd (request);
	}

	public void ShowInterstitial(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}

	public void LoadVideo(){
		video = new InterstitialAd(videoAdUnitId);
		request = new AdRequest.Builder().Build ();
		video.LoadAd (request);
	}

	public void ShowInterstitialVideo(){
		if (video.IsLoaded ()) {
			video.Show ();
		}
	}
}
