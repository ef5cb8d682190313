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

        public override void BuySucceeded()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "success times {0}");
            data.isUnlock = true;
        }

        public void FillInfo(GDEItemData _data)
        {
            data = _data;
            FillRow(data.unLockItem, data.Key);
        }

        public void SetAnalyticsItemKey(string menuAnalyticsName)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, data.Key);
        }
    }
}
