using System.Globalization;
using UnityEngine;
using GDEShopData = GameDataEditor.GDEShopData;

/// <summary>
/// Shared helpers of the unlock panels. An unlock type is a set of ways to unlock, as flags:
/// coins 1, dollars 2, watching an ad 4 (e.g. 3 means coins or dollars).
/// </summary>
public static class UnlockTypePanel
{
    public const int dollarUnlock = 2;
    public const int watchUnlock = 4;
    /// <summary>
    /// Resources folder of the item icons, each named after its data key.
    /// </summary>
    public const string iconFolder = "Icons/";

    /// <summary>
    /// 0.99 gives "$0.99".
    /// </summary>
    public static string GetUsdPriceString(float usd)
    {
        return "$" + usd.ToString("0.00", CultureInfo.InvariantCulture);
    }

    public static Sprite GetIcon(GDEShopData data)
    {
        return GetIcon(iconFolder + data.Key);
    }

    /// <summary>
    /// The sprite at this Resources path, or null when there is none.
    /// </summary>
    public static Sprite GetIcon(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    public static bool DollarUnlockAvailable(int unlockType)
    {
        return (unlockType & dollarUnlock) != 0;
    }

    /// <summary>
    /// True when watching an ad is the only way to unlock.
    /// </summary>
    public static bool OnlyWatchUnlockAvailable(int unlockType)
    {
        return unlockType == watchUnlock;
    }

    /// <summary>
    /// Null-safe; SetActive runs only on a change.
    /// </summary>
    public static void ToggleOjectActive(GameObject target, bool active)
    {
        if (target != null && target.activeSelf != active)
        {
            target.SetActive(active);
        }
    }

    public static void ToggleOjectActive(Component target, bool active)
    {
        if (target != null)
        {
            ToggleOjectActive(target.gameObject, active);
        }
    }
}
