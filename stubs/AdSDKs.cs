// Stand-ins for the three ad SDKs: Unity Ads (UnityEngine.Advertisements), AdMob
// (GoogleMobileAds.Api) and Chartboost (ChartboostSDK). No network and no money: an ad that is
// shown is a printed "[ad] ..." line.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string zoneId = null)
        {
            return isInitialized;
        }

        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            Console.WriteLine(("[ad] Unity Ads " + zoneId).TrimEnd());
            // This stub reports Finished at once and never Failed or Skipped, unlike the real
            // service, which reports the result after the ad closes.
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}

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
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// The ad loads at once here, with no request made; the real SDK loads over the network and
        /// reports later.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Destroy() { loaded = false; }

        public void Show()
        {
            Console.WriteLine("[ad] AdMob interstitial");
            loaded = false;
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static bool autoCache;
        static bool interstitial;

        public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }
        public static void cacheInterstitial(CBLocation location) { interstitial = true; }
        public static bool hasInterstitial(CBLocation location) { return interstitial; }
        public static void cacheMoreApps(CBLocation location) { }

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("[ad] Chartboost interstitial");
            interstitial = autoCache;
        }

        public static void showMoreApps(CBLocation location)
        {
            Console.WriteLine("[ad] Chartboost more apps");
        }
    }
}
