/*
 * Turns taps on tagged scene objects into ad actions on the persistent object named "AdManager".
 * Each frame with a touch, a ray from the main camera through the first touch sets the flag
 * matching the hit object's tag, and the action runs only when that touch ends while its flag is
 * set. A miss or a frame with no touch clears every flag. Banner actions go to RequestBanner;
 * interstitial and video actions go to RequestInterstitial.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

	private GameObject adManager;
	private bool showBanner;
	private bool hideBanner;
	private bool loadInterstitial;
	private bool showInterstitial;
	private bool loadVideo;
	private bool showVideo;

	// Use this for initialization
	void Start () {
		// Preloader creates this object, names it "AdManager" and keeps it across level loads.
		adManager = GameObject.Find ("AdManager");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;
			// Only objects with a 3D collider can be hit, so tagged buttons need one.
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
				if(hit.transform.gameObject.tag == "showBanner"){
					showBanner = true;
				}

				if(hit.transform.gameObject.tag == "hideBanner"){
					hideBanner = true;
				}

				if(hit.transform.gameObject.tag == "loadInterstitial"){
					loadInterstitial = true;
				}

				if(hit.transform.gameObject.tag == "showInterstitial"){
					showInterstitial = true;
				}

				if(hit.transform.gameObject.tag == "loadVideo"){
					loadVideo = true;
				}
				
				if(hit.transform.gameObject.tag == "showVideo"){
					showVideo = true;
				}
			}else{
				showBanner = false;
				hideBanner = false;
				loadInterstitial = false;
				showInterstitial = false;
				loadVideo = false;
				showVideo = false;
			}

			if(showBanner && touch.phase == TouchPhase.Ended){
				// A banner is only created on the first show; later shows reuse the existing
				// BannerView.
				if(!adManager.GetComponent<RequestBanner>().bannerRequested){
					adManager.GetComponent<RequestBanner>().RequestNewBanner(GoogleMobileAds.Api.AdPosition.Bottom);
					adManager.GetComponent<RequestBanner>().bannerRequested = true;	
				}
				adManager.GetComponent<RequestBanner>().ShowBanner();
			}

			if(hideBanner && touch.phase == TouchPhase.Ended){
				adManager.GetComponent<RequestBanner>().HideBanner();
			}

			if(loadInterstitial && touch.phase == TouchPhase.Ended){
				adManager.GetComponent<RequestInterstitial>().LoadInterstitial();
			}

			if(showInterstitial && touch.phase == TouchPhase.Ended){
				adManager.GetComponent<RequestInterstitial>().ShowInterstitial();
			}

			if(loadVideo && touch.phase == TouchPhase.Ended){
				adManager.GetComponent<RequestInterstitial>().LoadVideo();
			}
			
			if(showVideo && touch.phase == TouchPhase.Ended){
				adManager.GetComponent<RequestInterstitial>().ShowInterstitialVideo();
			}

		}else{
			showBanner = false;
			hideBanner = false;
			loadInterstitial = false;
			showInterstitial = false;
			loadVideo = false;
			showVideo = false;
		}
	}
}
