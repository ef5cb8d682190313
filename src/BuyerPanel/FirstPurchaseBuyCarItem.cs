using BRAVONIA.UI;
using UnityEngine;
using UnityEngine.UI;
using GDECarData = GameDataEditor.GDECarData;
namespace BuyerPanel
{
    /// <summary>
    /// One car row of the first-purchase panel: shows the car's dollar price and icon, bills its
    /// unlock item and unlocks the car when the purchase succeeds.
    /// </summary>
    public class FirstPurchaseBuyCarItem : FirstPurchaseItem
    {
        public GDECarData carData;
        public string itemAnalyticsKey = "";
        public Text priceText;
        public Image icon;
        public Button buyButton;

        void Start()
        {
            buyButton.onClick.AddListener(ClickBuy);
        }

        public void ClickBuy()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "tap times {0}");
            FirstPurchaseSingleton.instance.allowFirstPurchaseThisTime = allowFirstPurchaseReward;
            SDKManager.Instance().BillItem(this, targetUnlockItem.purchaseId, !allowFirstPurchaseReward);
        }

        public override void BuySucceeded()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "success times {0}");
            carData.isUnlock = true;
        }

        public void FillInfo(GDECarData data)
        {
            carData = data;
            CheckTargetUnlockItem(carData.unLockItem);
            priceText.text = UnlockTypePanel.GetUsdPriceString(targetUnlockItem.usd);
            if (icon != null)
            {
                icon.sprite = UnlockTypePanel.GetIcon(UnlockTypePanel.iconFolder + carData.Key);
                icon.SetNativeSize();
            }
        }

        public void SetAnalyticsItemKey(string menuAnalyticsName)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, carData.Key);
        }
    }
}
