namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// A scene of the game; cars get a per-scene level-up item keyed "<car>_<scene key>".
    /// </summary>
    [System.Serializable]
    public class GDESceneData : IGDEData
    {
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
        }
    }
}
