/*
 * Whenever this object is enabled, it shows a banner and an interstitial ad and logs a Level
 * Complete screen view; disabling it hides the banner.
 */
using UnityEngine;

public class LevelCompleteAdd : MonoBehaviour {
    private void OnEnable()
    {
        Debug.Log("level complete Add");
        MoPubAds.showBanner();
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

        GoogleAnalyticsV4.getInstance().LogScreen("Level Complete");
    }

    private void OnDisable()
    {
        MoPubAds.hideBanner();
    }
}
