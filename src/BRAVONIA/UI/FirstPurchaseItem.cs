using UnityEngine;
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
}
