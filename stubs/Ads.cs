// Stand-ins for the ad, analytics, sign-in and purchase plug-ins (MoPub, Heyzap, Google Analytics,
// the Google Play sign-in plug-in, the store plug-in and the rate-us helper). They print what the
// real services would do. The reward video behaves as a test ad does; no purchase is ever made
// and sign-in is never granted.
using System;
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
    public const string _bannerAdUnitId = "banner-ad-unit";
    public const string _interstitialOnStartId = "interstitial-on-start";
    public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
    public const string _HeyZappVideoRewardId = "reward-video";
    public const string _RemoveAdPrefs = "removeads";

    static void Say(string what) { Debug.Log("[Ads] " + what); }

    public static void initBanner(string adUnitId, MoPubAdPosition position) { Say("banner " + adUnitId + " at " + position); }
    public static void showBanner() { Say("show banner"); }
    public static void hideBanner() { Say("hide banner"); }
    public static void destroyBanner() { Say("destroy banner"); }
    public static void loadAd(string adUnitId) { Say("load interstitial " + adUnitId); }
    public static void showAd(string adUnitId) { Say("show interstitial " + adUnitId); }
    public static void initializeRewardVideo(string adUnitId) { Say("init reward video " + adUnitId); }

    public static void requestRewardVideo(string adUnitId)
    {
        Say("request reward video " + adUnitId);
        Heyzap.HZIncentivizedAd.Report("available", adUnitId);
    }

    public static void showRewardVideo(string adUnitId)
    {
        Say("show reward video " + adUnitId);
        foreach (string state in new[] { "show", "incentivized_result_complete", "hide" }) Heyzap.HZIncentivizedAd.Report(state, adUnitId);
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void ShowDebugLogs() { Debug.Log("[Heyzap] debug logs on"); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        internal static void Report(string adState, string adTag) { listener?.Invoke(adState, adTag); }
    }
}

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public static GoogleAnalyticsV4 getInstance() { return instance; }
    public void LogScreen(string title) { Debug.Log("[Analytics] screen " + title); }
}

public class GooglePlugin : MonoBehaviour
{
    public void SignIn() { Debug.Log("[Sign-in] sign-in asked; not available here"); }
    public void SubmitScore(int score) { Debug.Log("[Sign-in] submit score " + score + "; not signed in"); }
}

public static class AGameUtils
{
    public static void rateUsLink() { Debug.Log("[Store] open the rate-us page"); }
}

public static class IAPPlugin
{
#pragma warning disable CS0067
    /// <summary>Raised by the store on a purchase; this stand-in never raises it.</summary>
    public static event Action<string> onPurchaseSuccessfullEvent;
#pragma warning restore CS0067
}
