/*
 * A car row of the first-purchase panel. FillInfo keeps the car data and fills the row from its
 * unlock entry and key; a successful purchase sets the car's isUnlock.
 */
using BRAVONIA.UI;
using GDECarData = GameDataEditor.GDECarData;
namespace BuyerPanel
{
    /// <summary>
    /// One car row of the first-purchase panel.
    /// </summary>
    public class FirstPurchaseBuyCarItem : FirstPurchaseDollarItem
    {
        public GDECarData carData;

        protected override void Unlock()
        {
            carData.isUnlock = true;
        }

        public void FillInfo(GDECarData data)
        {
            carData = data;
            FillRow(carData.unLockItem, carData.Key);
        }
    }
}
