using UnityEngine;
using UnityEngine.UI;
using GDEItemData = GameDataEditor.GDEItemData;
namespace BRAVONIA.UI
{
    public enum ProductType
    {
        Gun,
        Saw
    }

    /// <summary>
    /// One gun or saw row of the first-purchase panel: shows the item's dollar price and icon,
    /// bills its unlock item and unlocks the item when the purchase succeeds.
    /// </summary>
    public class FirstPurchaseBuyWeaponItem : FirstPurchaseItem
    {
        public ProductType type;
        public GDEItemData data;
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
            data.isUnlock = true;
        }

        public void FillInfo(GDEItemData _data)
        {
            data = _data;
            CheckTargetUnlockItem(data.unLockItem);
            priceText.text = UnlockTypePanel.GetUsdPriceString(targetUnlockItem.usd);
            if (icon != null)
            {
                icon.sprite = UnlockTypePanel.GetIcon(UnlockTypePanel.iconFolder + data.Key);
                icon.SetNativeSize();
            }
        }

        public void SetAnalyticsItemKey(string menuAnalyticsName)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, data.Key);
        }
    }
}
