namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// A kind of mission (distance, flips...); missions refer to it by its key.
    /// </summary>
    [System.Serializable]
    public class GDEMissionTypeData : IGDEData
    {
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
        }
    }

    /// <summary>
    /// The keys of the mission type items.
    /// </summary>
    public enum GDEMissionTypeDataKeys
    {
        Distance,
        Flip,
        Zombie,
        Coin
    }
}
