/*
 * A gun or saw row of the first-purchase panel. FillInfo stores the item and fills the price and
 * icon from its unlock entry and key; a successful purchase marks the item unlocked.
 */
using GDEItemData = GameDataEditor.GDEItemData;
namespace BRAVONIA.UI
{
    public enum ProductType
    {
        Gun,
        Saw
    }

    /// <summary>
    /// One gun or saw row of the first-purchase panel.
    /// </summary>
    public class FirstPurchaseBuyWeaponItem : FirstPurchaseDollarItem
    {
        public ProductType type;
        public GDEItemData data;

        protected override void Unlock()
        {
            // The isUnlock setter saves the new value, so the unlock persists.
            data.isUnlock = true;
        }

        public void FillInfo(GDEItemData _data)
        {
            data = _data;
            FillRow(data.unLockItem, data.Key);
        }
    }
}
