using GameDataEditor;

public static class GDEDataExtensions
{
    /// <summary>
    /// The shared loaded item of that key, or null when the data has no such item.
    /// </summary>
    public static T TryGetCustom<T>(string key) where T : IGDEData, new()
    {
        T item;
        GDEDataManager.DataDictionary.TryGetCustom(key, out item);
        return item;
    }
}
