/*
 * Wraps one Google Mobile Ads BannerView at a time. A request method must run before ShowBanner,
 * HideBanner or DestroyBanner, which act on whichever banner was created last.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class RequestBanner : MonoBehaviour {

	public string adUnitId;
	private BannerView bannerView;
	private AdRequest request;
	public Gender gender;
	public DateTime dateTime;
	public int year;
	public int month;
	public int day;
	public bool tagForChildDirected = false;
	public string exclude;
	public bool bannerRequested = false;
	public bool preloaderBannerLoaded = false;
	public bool gameWasLoaded = false;

	// Use this for initialization
	void Start (){
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void RequestPreloaderBanner(AdPosition adPos){
		bannerView = new BannerView(adUnitId, AdSize.MediumRectangle, adPos);
		// year, month and day must form a valid date, otherwise DateTime throws before any ad is
		// loaded.
		dateTime = new DateTime(year, month, day);
		
		request = new AdRequest.Builder().Build ();

		bannerView.LoadAd (request);

		// Only the preloader banner reports loading; Preloader polls preloaderBannerLoaded to hide
		// its sprite.
		bannerView.AdLoaded += HandleAdLoaded;
	}

	void HandleAdLoaded (object sender, EventArgs e)
	{
		// The handler removes itself, so the flag is set once per preloader request.
		bannerView.AdLoaded -= HandleAdLoaded;
		
		preloaderBannerLoaded = true;
	}

	public void RequestNewBanner(AdPosition adPos){
		// Replaces any earlier BannerView reference with a new smart-sized banner.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, adPos);
		dateTime = new DateTime(year, month, day);
		
		request = new AdRequest.Builder().Build ();
		
		bannerView.LoadAd (request);
		
		bannerRequested = true;
	}

	public void ShowBanner(){
		bannerView.Show();
	}
	
	public void HideBanner(){
		bannerView.Hide();
	}

	public void DestroyBanner(){
		bannerView.Destroy();
	}
}
