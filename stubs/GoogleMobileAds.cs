// Stand-in for the Google Mobile Ads (AdMob) SDK (not the SDK): BannerView and InterstitialAd
// work through src/GoogleMobileAds/Common's client interfaces, which AdMobStandIn implements with
// no network. A load reports AdLoaded (or AdFailedToLoad with LoadFailure, which a test may set)
// and a shown interstitial reports AdOpened then AdClosed, each a frame later, as the SDK does.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>
        /// Only SmartBanner exists in this stub, whereas the plugin's AdSize also offers fixed
        /// sizes such as Banner and MediumRectangle.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public readonly List<string> TestDevices = new List<string>(), Keywords = new List<string>();
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
        public Gender Gender;
        public DateTime? Birthday;
        public bool? TagForChildDirectedTreatment;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
            public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.TagForChildDirectedTreatment = tag; return this; }
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }

        public override string ToString()
        {
            return "keywords " + string.Join(",", Keywords) + ", test devices " + TestDevices.Count + ", gender " + Gender;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>The events that both ad kinds raise.</summary>
    public abstract class AdEvents
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        internal void Raise(string adEvent, string message = null)
        {
            EventHandler<EventArgs> handler = adEvent == "AdLoaded" ? AdLoaded : adEvent == "AdOpened" ? AdOpened
                : adEvent == "AdClosing" ? AdClosing : adEvent == "AdClosed" ? AdClosed : adEvent == "AdLeftApplication" ? AdLeftApplication : null;
            if (adEvent == "AdFailedToLoad" && AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
            else if (handler != null) handler(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdEvents
    {
        readonly IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdMobStandIn(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        /// <summary>
        /// Show and Hide here only print a line, whereas the SDK puts the banner on screen or takes
        /// it off.
        /// </summary>
        public void Show() { client.ShowBannerView(); }
        public void Hide() { client.HideBannerView(); }
    }

    public class InterstitialAd : AdEvents
    {
        readonly IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new AdMobStandIn(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public bool IsLoaded() { return client.IsLoaded(); }
        public void Show() { client.ShowInterstitial(); }
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public class AdMobStandIn : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        /// <summary>Where a test sets it, every load fails with this message.</summary>
        public static string LoadFailure;
        readonly AdEvents owner;
        string kind;
        bool loaded;

        public AdMobStandIn(AdEvents owner) { this.owner = owner; }

        static void Print(string line) { Debug.Log("[AdMob stand-in] " + line); }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            kind = "banner";
            Print("banner " + adUnitId + " " + adSize + " at " + position);
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            kind = "interstitial";
            Print("interstitial " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            Print(kind + " requested: " + request);
            string failure = LoadFailure;
            // No request is sent. The outcome a frame later comes from LoadFailure alone, whereas
            // the SDK fetches an ad over the network.
            Engine.Defer(() =>
            {
                loaded = failure == null;
                owner.Raise(loaded ? "AdLoaded" : "AdFailedToLoad", failure);
            });
        }

        public void ShowBannerView() { Print("banner shown"); }
        public void HideBannerView() { Print("banner hidden"); }
        public void DestroyBannerView() { Print("banner destroyed"); }
        public bool IsLoaded() { return loaded; }

        public void ShowInterstitial()
        {
            if (!loaded) return;
            loaded = false;
            Print("interstitial shown");
            // AdOpened and AdClosed arrive together a frame after Show, whereas the SDK raises
            // AdClosed only when the user dismisses the ad. AdClosing and AdLeftApplication are
            // never raised in this stub.
            Engine.Defer(() =>
            {
                owner.Raise("AdOpened");
                owner.Raise("AdClosed");
            });
        }

        public void DestroyInterstitial() { Print("interstitial destroyed"); }
    }
}
