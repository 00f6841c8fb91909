// Stand-ins for the ad, analytics and billing services. Each prints one line a call, so a run
// shows what reached them. Billing answers unpaid; only a test's own call may switch it to paid.
using System.Collections.Generic;
using UnityEngine;

public interface RewardedVideoListenrer
{
    void RewardedVideoComplete();
}

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string Id);
    void PurchaseFailed(string Id);
}

public enum BigBannerPosition { Right }

public static class AdsUtility
{
    public static void showBanner() { Debug.Log("[ads] banner"); }
    public static void hideBanner() { Debug.Log("[ads] hide banner"); }
    public static void showBigBanner(BigBannerPosition position) { Debug.Log("[ads] big banner " + position); }
    public static void hideBigBanner() { Debug.Log("[ads] hide big banner"); }
    public static void showAd(bool rewarded) { Debug.Log("[ads] interstitial" + (areAdsRemoved() ? " skipped, ads removed" : "")); }
    public static void showExitAd() { Debug.Log("[ads] exit ad"); }
    public static void sendFeedbackEmail(string address) { Debug.Log("[mail] feedback to " + address); }

    /// <summary>Plays the video through and rewards the listener.</summary>
    public static void showRewardedVideo(RewardedVideoListenrer listener)
    {
        Debug.Log("[ads] rewarded video watched");
        listener.RewardedVideoComplete();
    }

    public static void removeAds() { PlayerPrefs.SetInt("RemoveAds", 1); Debug.Log("[ads] removed"); }
    public static bool areAdsRemoved() { return PlayerPrefs.GetInt("RemoveAds") == 1; }
}

public static class CustomAnalytics
{
    public static readonly List<string> events = new List<string>();

    static void Record(string e) { events.Add(e); Debug.Log("[analytics] " + e); }
    public static void logDesignEvent(string name) { Record(name); }
    public static void logLevelStarted(string mode, string kind, string level) { Record("started " + mode + " " + kind + " " + level); }
    public static void logLevelFailed(string mode, string kind, string level) { Record("failed " + mode + " " + kind + " " + level); }
    public static void logLevelCompleted(string mode, string kind, string level) { Record("completed " + mode + " " + kind + " " + level); }
}

public class GSSInAppPurchases : MonoBehaviour
{
    public class SKU { public string ID; }

    public static GSSInAppPurchases instance;
    public SKU[] SKUS;

    /// <summary>Set only by a test's own call: the store then answers paid.</summary>
    public static bool paidForTests;

    void Awake() { if (instance == null) instance = this; }

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("[billing] purchase " + id + (paidForTests ? " paid" : " not paid"));
        if (paidForTests) listener.PurchaseSuccessful(id); else listener.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener) { Debug.Log("[billing] restore: nothing to restore"); }
}

namespace Stores { }
