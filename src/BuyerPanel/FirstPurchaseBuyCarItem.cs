using BRAVONIA.UI;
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

        public override void BuySucceeded()
        {
            AnalyticsEvent.LogEventCount(itemAnalyticsKey, "success times {0}");
            carData.isUnlock = true;
        }

        public void FillInfo(GDECarData data)
        {
            carData = data;
            FillRow(carData.unLockItem, carData.Key);
        }

        public void SetAnalyticsItemKey(string menuAnalyticsName)
        {
            itemAnalyticsKey = AnalyticsEvent.GetFullAnalyticsKeyName(menuAnalyticsName, carData.Key);
        }
    }
}
