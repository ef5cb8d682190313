// Stand-in for the ad network and store billing SDK (reward ads, interstitials, banners, purchases).
using System;
using UnityEngine;

/// <summary>
/// Reward ads complete at once; billing answers unpaid (logs only) unless a test sets approvePurchases.
/// A fresh instance (ads ready, purchases not approved) after Host.OnReset.
/// </summary>
public partial class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static SDKManager instance;
    public bool rewardAdReady = true;
    public bool approvePurchases;

    static SDKManager() { Host.OnReset += () => instance = null; }

    public static SDKManager Instance()
    {
        if (instance == null) instance = new SDKManager();
        return instance;
    }

    public bool IsRewardAdReady() { return rewardAdReady; }

    public void WatchRewardAd(SDKComponent component)
    {
        if (!rewardAdReady)
        {
            Debug.Log("SDKManager: no reward ad ready");
            return;
        }
        Debug.Log("SDKManager: reward ad watched");
        component.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent component, string purchaseId, bool withoutFirstPurchaseReward)
    {
        Debug.Log("SDKManager: bill " + purchaseId + (approvePurchases ? " approved" : " (no store, unpaid)"));
        if (approvePurchases) component.BuySucceeded();
    }

    public void ShowInterstitialAds(InterstitialAdsType type) { Debug.Log("SDKManager: interstitial ad " + type); }
}

/// <summary>Receiver of the SDK's ad and purchase callbacks.</summary>
public partial class SDKComponent : MonoBehaviour
{
    public virtual void OnRewardAdCompleted() { }
    public virtual void BuySucceeded() { }
}

/// <summary>Banner ad: records whether it is shown.</summary>
public partial class SDKBannerAdComponent : MonoBehaviour
{
    public enum BannerSize { Banner, SmartBanner, MediumRectangle }
    public enum BannerPosition { Bottom, Top }

    [Serializable]
    public partial class BannerShowOption
    {
        public BannerSize Size;
        public BannerPosition Position;
    }

    public BannerShowOption ShowOption = new BannerShowOption();
    public bool bannerShown;

    public void LoadBannerAd()
    {
        bannerShown = true;
        Debug.Log("SDKBannerAdComponent: banner shown, " + ShowOption.Size + " at " + ShowOption.Position);
    }

    public void CloseBanner()
    {
        bannerShown = false;
        Debug.Log("SDKBannerAdComponent: banner hidden");
    }
}
