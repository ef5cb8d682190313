/// <summary>
/// Whether purchase offers may be shown; SpecialOfferTime stays hidden while it is false.
/// </summary>
public static class PurchaseAllowableControl
{
    public static bool allowable = true;
}
