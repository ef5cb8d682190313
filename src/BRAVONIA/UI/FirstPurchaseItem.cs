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

        public void CheckTargetUnlockItem(GDEUnLockItemData unLockItem)
        {
            targetUnlockItem = unLockItem;
        }

        /// <summary>
        /// Shows the dollar price of unLockItem and the icon of the item with that data key.
        /// </summary>
        protected void FillRow(GDEUnLockItemData unLockItem, string dataKey)
        {
            CheckTargetUnlockItem(unLockItem);
            priceText.text = UnlockTypePanel.GetUsdPriceString(targetUnlockItem.usd);
            if (icon != null)
            {
                icon.sprite = UnlockTypePanel.GetIcon(UnlockTypePanel.iconFolder + dataKey);
                icon.SetNativeSize();
            }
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
}
