// Stand-ins for the Unity Ads, Heyzap and Chartboost SDKs and the Google Analytics plug-in (not
// the SDKs): no network; each prints what it was asked to do. Results reach the callbacks a frame
// after Show returns, as the SDKs deliver them; a test may set another result than the default.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>What a rewarded show ends with.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) { Debug.Log("[Unity Ads stand-in] initialize " + gameId + " test " + testMode); }
        public static void Show() { Debug.Log("[Unity Ads stand-in] show"); }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[Unity Ads stand-in] show " + zoneId);
            ShowResult r = result;
            Engine.Defer(() => options.resultCallback(r));
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void start(string publisherId, int options) { Debug.Log("[Heyzap stand-in] start " + publisherId); }
    }

    public static class HZInterstitialAd
    {
        public static void Show() { Debug.Log("[Heyzap stand-in] interstitial shown"); }
    }

    public static class HZVideoAd
    {
        static bool available;
        public static void Fetch() { available = true; }
        public static bool isAvailable() { return available; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Debug.Log("[Heyzap stand-in] video shown");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        /// <summary>Whether a fetch finds an ad, and the state that a shown ad ends with.</summary>
        public static bool fill = true;
        public static string result = "incentivized_result_complete";
        static bool available;
        static AdDisplayListener listener;

        public static void Fetch() { available = fill; }
        public static bool isAvailable() { return available; }
        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Debug.Log("[Heyzap stand-in] incentivized video shown");
            string r = result;
            Engine.Defer(() => { if (listener != null) listener(r, ""); });
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) { Debug.Log("[Chartboost stand-in] cache interstitial " + location); }
        public static void showInterstitial(CBLocation location) { Debug.Log("[Chartboost stand-in] show interstitial " + location); }
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession() { Debug.Log("[Analytics stand-in] session started"); }
    public void LogScreen(string title) { Debug.Log("[Analytics stand-in] screen " + title); }
}
