/*
 * Connects a demo UI to the promotion manager, the more-games panel, a banner ad, interstitial ads
 * and a URL opener. Start takes the manager and sets up the dropdowns and toggle one second later.
 * Each control is set to the current value before its listener is added. The more-games buttons
 * call InitWithCheckTimeout and/or ShowAndCheck, and each result callback shows a message box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace PromotSystem
{
public class PromotSystemDemo : MonoBehaviour
{
    public InputField startHead;
    public InputField targetEmail;
    public DropDownItem bundleDrowDown;
    public InputField bundleInput;
    public DropDownItem platform;
    public PromotSystemManagers manager;
    public DropDownItem bannerType;
    public DropDownItem bannerPosition;
    public SDKBannerAdComponent bannerAdItem;

    public Toggle CullInstallFlagToggle;

    void Start()
    {
        manager = PromotSystemManagers.Instance();
        // Item setup runs one second after Start rather than inside it.
        DOVirtual.DelayedCall(1, () =>
        {
            InitItems();
        });
    }
    void InitItems()
    {
        if (platform != null)
        {
            platform.Init(manager.platform);
            platform.ValueChangeEvent.AddListener(ChangePlatform);
        }
        if (bundleDrowDown != null)
        {
            bundleDrowDown.Init(manager.bundle);
            bundleDrowDown.ValueChangeEvent.AddListener(ChangeBundle);
        }
        if (bannerType != null)
        {
            bannerType.Init(bannerAdItem.ShowOption.Size);
            bannerType.ValueChangeEvent.AddListener(ChangeBannerType);
        }
        if (bannerPosition != null)
        {
            bannerPosition.Init(bannerAdItem.ShowOption.Position);
            bannerPosition.ValueChangeEvent.AddListener(ChangeBannerPosition);
        }
        if(CullInstallFlagToggle!=null)
        {
            // The value is set before the listener is attached, so the initial assignment does not
            // call SetCullInstallFlag.
            CullInstallFlagToggle.isOn = manager.cullInstalledGames;
            CullInstallFlagToggle.onValueChanged.AddListener(manager.SetCullInstallFlag);
        }
    }

    public void MoreGamesList_InitWithCheckTimeout()
    {
        // Instance() creates the panel when none exists, so this check only covers a failed load.
        if (PromotMoreGamesList.Instance() == null)
        {
            PromotDebug.LogError("Null Promot MoreGames List", this.gameObject);
            return;
        }

        PromotDebug.LogError("MoreGamesList_InitWithCheckTimeout", this.gameObject);
        PromotMoreGamesList.Instance().InitWithCheckTimeout();
    }
    public void MoreGameList_ShowWithDelay()
    {
        // Exercises the timed path: start the wait with the default timeout, then show without
        // forcing a timeout.
        MoreGamesList_InitWithCheckTimeout();
        MoreGameList_ShowAndCheck(false);
    }
    public void MoreGameList_ShowAndCheck(bool forceTimeOut)
    {
        if (PromotMoreGamesList.Instance() == null)
        {
            PromotDebug.LogError("Null Promot MoreGames List", this.gameObject);
            return;
        }

        PromotDebug.LogError("MoreGameList_ShowAndCheck,  forceTimeOut" + forceTimeOut, this.gameObject);
        // Captured by both callbacks so each tip names the forceTimeOut mode.
        string infoHeader = "Show MoreGameList With forceTimeOut:" + forceTimeOut;
        PromotMoreGamesList.Instance().ShowAndCheck(() =>
        {
            this.ShowTip(infoHeader + " Success");
        }, () =>
        {
            this.ShowTip(infoHeader + " Fail");
        }, forceTimeOut);
    }

    public void ShowTip( string info)
    {
        MessageBox.ShowTip(info, "OK", () =>
        {
            MessageBox.Instance().CloseMessageBox();
        });
    }

    public void ChangePlatform(DropDownItem item)
    {
        // The platform changes first, then the manager is re-initialized with it.
        manager.platform = item.GetEnumValue<PromotPlatformType>();
        Init();
    }
    public void Init()
    {
        manager.Init(true);
    }

    public void AddBundle()
    {
        if (bundleInput != null && bundleDrowDown != null)
        {
            var list = bundleDrowDown.itemList;
            // Duplicates are skipped; the dropdown is rebuilt while keeping its current selection.
            if (!list.Contains(bundleInput.text))
            {
                list.Add(bundleInput.text);
            }
            bundleDrowDown.Init(list, bundleDrowDown.Value);
        }
    }

    public void ChangeBundle(DropDownItem item)
    {
        ChangeBundle(item.Value);
    }
    public void ChangeBundle(string bundle)
    {
        manager.bundle = bundle;
        manager.Init(true);
    }

    public void ChangeBannerType(DropDownItem item)
    {
        // The parsed enum is written straight into the banner options by ref, and the banner
        // reloads only when parsing succeeds.
        if (item.TryGetEnumValue(ref bannerAdItem.ShowOption.Size))
        {
            CheckReload();
        }
    }
    public void ChangeBannerPosition(DropDownItem item)
    {
        if (item.TryGetEnumValue(ref bannerAdItem.ShowOption.Position))
        {
            CheckReload();
        }
    }
    /// <summary>
    /// Reload is a close followed by a new load with the updated options.
    /// </summary>
    void CheckReload()
    {
        HideBannerAd();
        ShowBannerAd();
    }

    void Update()
    {

    }

    public void SendEmail()
    {
        // Opens the two fields joined together as a URL, with no separator added.
        string url = startHead.text + targetEmail.text;
        Debug.Log("SendEmail:" + url + " --> Time " + Time.time);
        Application.OpenURL(url);

    }

    [ContextMenu("ShowBannerAd")]
    public void ShowBannerAd()
    {
        bannerAdItem.LoadBannerAd();
    }
    [ContextMenu("HideBannerAd")]
    public void HideBannerAd()
    {
        bannerAdItem.CloseBanner();
    }

    [ContextMenu("ShowInterstitialAds")]
    public void ShowInterstitialAds()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
    }
}
}
