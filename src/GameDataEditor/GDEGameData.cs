namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// Game-wide data: the scenes, and the display order (item keys) of the first-purchase panel,
    /// in the store and in the outlets.
    /// </summary>
    [System.Serializable]
    public class GDEGameData : IGDEData
    {
        public List<GDESceneData> sceneDataList;
        public List<string> firstPurchaseOrder;
        public List<string> firstPurchaseOutletsOrder;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetCustomList("sceneDataList", out sceneDataList);
            dict.TryGetStringList("firstPurchaseOrder", out firstPurchaseOrder);
            dict.TryGetStringList("firstPurchaseOutletsOrder", out firstPurchaseOutletsOrder);
        }
    }
}
