// Plain stand-in for the Google Mobile Ads SDK, which can't be had here: banners and interstitials
// print what a player would see. Every load is answered a short while of game time later, as an ad
// network answers, so a handler subscribed right after LoadAd still hears it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
        private readonly string name;

        private AdSize(string name) => this.name = name;

        public override string ToString() => name;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        private readonly string adUnitId, adSize;
        private readonly AdPosition position;
        private bool loaded, hidden;
        public event EventHandler<EventArgs> AdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize.ToString();
            this.position = position;
        }

        // A new banner shows once it has loaded, unless it was hidden first.
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine($"banner requested {adUnitId} {adSize} {position}");
            Engine.After(0.05f, () =>
            {
                loaded = true;
                Console.WriteLine("banner loaded " + adUnitId);
                if (!hidden)
                    Console.WriteLine("banner shown " + adUnitId);
                AdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            hidden = false;
            if (loaded)
                Console.WriteLine("banner shown " + adUnitId);
        }

        public void Hide()
        {
            hidden = true;
            Console.WriteLine("banner hidden " + adUnitId);
        }

        public void Destroy() => Console.WriteLine("banner destroyed " + adUnitId);
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("interstitial requested " + adUnitId);
            Engine.After(0.05f, () =>
            {
                loaded = true;
                Console.WriteLine("interstitial loaded " + adUnitId);
            });
        }

        public bool IsLoaded() => loaded;

        // An interstitial is shown once.
        public void Show()
        {
            loaded = false;
            Console.WriteLine("interstitial shown " + adUnitId);
        }
    }
}
