using GameDataEditor;

public static class GDEDataExtensions
{
    /// <summary>
    /// The shared loaded item of that key (Main loads the data), or null when the data has no such item.
    /// </summary>
    public static T TryGetCustom<T>(string key) where T : IGDEData, new()
    {
        Main.Sington();
        T item;
        GDEDataManager.DataDictionary.TryGetCustom(key, out item);
        return item;
    }
}
