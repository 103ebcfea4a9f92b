using UnityEngine;
using GoogleMobileAds.Api;

public class RequestInterstitial : MonoBehaviour {

	public string adUnitId;
	public string videoAdUnitId;
	private InterstitialAd interstitial;
	private InterstitialAd video;

	public void LoadInterstitial(){
		interstitial = LoadAd (adUnitId);
	}

	public void ShowInterstitial(){
		ShowIfLoaded (interstitial);
	}

	public void LoadVideo(){
		video = LoadAd (videoAdUnitId);
	}

	public void ShowInterstitialVideo(){
		ShowIfLoaded (video);
	}

	InterstitialAd LoadAd(string unitId){
		InterstitialAd ad = new InterstitialAd(unitId);
		ad.LoadAd (new AdRequest.Builder().Build ());
		return ad;
	}

	void ShowIfLoaded(InterstitialAd ad){
		if (ad.IsLoaded ()) {
			ad.Show ();
		}
	}
}
