// Stand-in for the MoPub ad SDK wrapper: no ads are fetched or shown; each call is printed and
// keeps the banner and interstitial state so a run can tell what the game asked for.
using System.Collections.Generic;

public enum MoPubAdPosition { BOTTOM }

public static class MoPubAds
{
    public const string _RemoveAdPrefs = "removeads";
    public const string _bannerAdUnitId = "banner-ad-unit";
    public const string _interstitialOnStartId = "interstitial-on-start";
    public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";

    public static bool bannerCreated;
    public static bool bannerShown;
    public static readonly HashSet<string> loadedAds = new HashSet<string>();
    public static int adsShown;

    public static void initBanner(string adUnitId, MoPubAdPosition position) { Print("initBanner " + adUnitId + " " + position); bannerCreated = true; }
    public static void showBanner() { Print("showBanner"); bannerShown = bannerCreated; }
    public static void hideBanner() { Print("hideBanner"); bannerShown = false; }
    public static void destroyBanner() { Print("destroyBanner"); bannerCreated = bannerShown = false; }
    public static void loadAd(string adUnitId) { Print("loadAd " + adUnitId); loadedAds.Add(adUnitId); }
    public static void showAd(string adUnitId) { Print("showAd " + adUnitId + (loadedAds.Contains(adUnitId) ? "" : " (not loaded)")); if (loadedAds.Contains(adUnitId)) adsShown++; }

    static void Print(string call) { UnityEngine.Debug.Log("MoPub " + call); }
}
