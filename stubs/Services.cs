// Stand-ins for the ad, analytics and billing services (ConsoliAds, ConsoliPELDERIXUtills,
// ConsoliGSSUtills, CustomAnalytics, PELDERIXInAppPurchases). Nothing is shown or sold: each call
// prints what would happen. The store answers unpaid; only a test's own call may make it answer paid.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    /// <summary>Raised when a rewarded video has been watched to its end.</summary>
    public static event Action onRewardedVideoAdShownEvent;

    public string RateUsURL() { return "market://details?id=this.game"; }
    public string MoreFunURL() { return "market://search?q=pub:this.publisher"; }
    public void LoadRewarded(int placeholder) { Host.Say("ad: load rewarded video " + placeholder); }

    internal static void RewardedVideoFinished() { onRewardedVideoAdShownEvent?.Invoke(); }
    internal static void ClearHandlers() { onRewardedVideoAdShownEvent = null; }
}

public static class ConsoliPELDERIXUtills
{
    public enum InterstitialType { ChartBoost, LevelSelect }

    public static void showAd(InterstitialType type) { Host.Say("ad: interstitial " + type); }
    public static void showBanner() { Host.Say("ad: banner"); }
    public static void showExitAd() { Host.Say("ad: exit"); }

    /// <summary>Shows a rewarded video; once shown it raises the event a finished video raises.</summary>
    public static void showRewardedVideo()
    {
        Host.Say("ad: rewarded video");
        ConsoliAds.RewardedVideoFinished();
    }

    /// <summary>Records the remove-ads purchase under the key the menu and the store read.</summary>
    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        Host.Say("ad: ads removed");
    }
}

public static class ConsoliGSSUtills
{
    public static void showAd(int placement) { Host.Say("ad: interstitial " + placement); }
    public static void hideBanner() { Host.Say("ad: hide banner"); }
}

public static class CustomAnalytics
{
    public static void logDesignEvent(string name) { Host.Say("analytics: " + name); }
    public static void logLevelStarted(string name, string level) { Host.Say("analytics: " + name + level); }
    public static void logLevelCompleted(string name, string level) { Host.Say("analytics: " + name + level); }
    public static void logLevelFailed(string name, string level) { Host.Say("analytics: " + name + level); }
}

/// <summary>A store's answer reaches the buyer through these two calls.</summary>
public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public class PELDERIXInAppPurchases : MonoBehaviour
{
    [Serializable]
    public class SKU
    {
        public string ID;
    }

    public static PELDERIXInAppPurchases instance;
    /// <summary>Set by the scene.</summary>
    public SKU[] SKUS = new SKU[0];
    /// <summary>False: every purchase fails, as an unpaid store answers. Only tests may set it.</summary>
    internal static bool answersPaid;

    void Awake() { instance = this; }

    public static void PurchaseItem(string id, IGSSInAppPurchases buyer)
    {
        Host.Say("billing: purchase " + id + (answersPaid ? " paid" : " not paid"));
        if (answersPaid) buyer.PurchaseSuccessful(id);
        else buyer.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases buyer) { Host.Say("billing: restore, nothing to restore"); }
}
