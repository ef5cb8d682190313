namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// How a car, item or shop entry is unlocked: a coin price, a dollar price with its store
    /// purchase id, and unlockType, the set of allowed ways as flags (1 coins, 2 dollars, 4 watching
    /// an ad). Shop rows reuse coin for what they grant (coins of a pack, level of a garage class).
    /// </summary>
    [System.Serializable]
    public class GDEUnLockItemData : IGDEData
    {
        static string coinKey = "coin";
        static string usdKey = "usd";
        static string purchaseIdKey = "purchaseId";
        static string unlockTypeKey = "unlockType";

        private int _coin;
        private float _usd;
        private string _purchaseId;
        private int _unlockType;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetInt(coinKey, out _coin);
            dict.TryGetFloat(usdKey, out _usd);
            dict.TryGetString(purchaseIdKey, out _purchaseId);
            dict.TryGetInt(unlockTypeKey, out _unlockType);
            // Saved overrides win over the schema values.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _coin = GDEDataManager.GetInt(_key + "_" + coinKey, _coin);
            _usd = GDEDataManager.GetFloat(_key + "_" + usdKey, _usd);
            _purchaseId = GDEDataManager.GetString(_key + "_" + purchaseIdKey, _purchaseId);
            _unlockType = GDEDataManager.GetInt(_key + "_" + unlockTypeKey, _unlockType);
        }

        public int coin { get { return _coin; } }
        public float usd { get { return _usd; } }
        public string purchaseId { get { return _purchaseId; } }
        public int unlockType { get { return _unlockType; } }

        /// <summary>
        /// Clears every saved override of this item and reloads the schema values.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, coinKey);
            GDEDataManager.ResetToDefault(_key, usdKey);
            GDEDataManager.ResetToDefault(_key, purchaseIdKey);
            GDEDataManager.ResetToDefault(_key, unlockTypeKey);
            Dictionary<string, object> schemaData;
            GDEDataManager.Get(_key, out schemaData);
            LoadFromDict(_key, schemaData);
        }
    }
}
