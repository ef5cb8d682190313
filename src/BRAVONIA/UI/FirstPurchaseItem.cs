using UnityEngine;
using UnityEngine.UI;
using GDEUnLockItemData = GameDataEditor.GDEUnLockItemData;
namespace BRAVONIA.UI
{
    /// <summary>
    /// Base of a shop row billed through the SDK. targetUnlockItem is the unlock entry the row
    /// sells (price, purchase id, amount); subclasses override BuySucceeded to deliver it.
    /// </summary>
    public class FirstPurchaseItem : SDKComponent
    {
        public bool allowFirstPurchaseReward;
        public GDEUnLockItemData targetUnlockItem;

        public void CheckTargetUnlockItem(GDEUnLockItemData unLockItem)
        {
            targetUnlockItem = unLockItem;
        }
    }

    /// <summary>
    /// Holds the first-purchase setting of the row being billed, set just before BillItem.
    /// </summary>
    public class FirstPurchaseSingleton
    {
        public static readonly FirstPurchaseSingleton instance = new FirstPurchaseSingleton();
        public bool allowFirstPurchaseThisTime;
    }

    /// <summary>
    /// A first-purchase row sold for dollars (a car or a weapon): shows the price and icon of the
    /// item with dataKey, bills its unlock item on a tap and unlocks the item when the purchase succeeds.
    /// </summary>
    public abstract class FirstPurchaseDollarItem : FirstPurchaseItem
    {
        public string itemAnalyticsKey = "";
        public Text priceText;
        public Image icon;
        public Button buyButton;
        protected string dataKey;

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
            Unlock();
        }

        protected abstract void Unlock();

        protected void FillRow(GDEUnLockItemData unLockItem, string key)
        {
            dataKey = key;
            CheckTargetUnlockItem(unLockItem);
            priceText.text = UnlockTypePanel.GetUsdPriceString(targetUnlockItem.usd);
            if (icon != null)
            {
                icon.sprite = UnlockTypePanel.GetIcon(UnlockTypePanel.iconFolder + key);
                icon.SetNativeSize();
            }
        }

        public void SetAnalyticsItemKey(string menuAnalyticsName)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, dataKey);
        }
    }
}
