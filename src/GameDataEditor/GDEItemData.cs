namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// A gun, saw or hull: whether the player owns it (saved) and how it is unlocked.
    /// </summary>
    [System.Serializable]
    public class GDEItemData : IGDEData, IGDEPropertyIsUnlock, IGDEPropertyUnLockItem
    {
        static string isUnlockKey = "isUnlock";
        static string unLockItemKey = "unLockItem";

        private bool _isUnlock;
        private GDEUnLockItemData _unLockItem;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetBool(isUnlockKey, out _isUnlock);
            string unLockItemGuid;
            dict.TryGetString(unLockItemKey, out unLockItemGuid);
            GDEDataManager.DataDictionary.TryGetCustom(unLockItemGuid, out _unLockItem);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isUnlock = GDEDataManager.GetBool(_key + "_" + isUnlockKey, _isUnlock);
        }

        public bool isUnlock
        {
            get { return _isUnlock; }
            set
            {
                if (_isUnlock != value)
                {
                    _isUnlock = value;
                    GDEDataManager.SetBool(_key + "_" + isUnlockKey, _isUnlock);
                }
            }
        }

        public GDEUnLockItemData unLockItem { get { return _unLockItem; } }

        /// <summary>
        /// Clears the saved state of this item and of its unlock item, then reloads the schema values.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isUnlockKey);
            if (_unLockItem != null)
            {
                _unLockItem.ResetAll();
            }
            Dictionary<string, object> schemaData;
            GDEDataManager.Get(_key, out schemaData);
            LoadFromDict(_key, schemaData);
        }
    }
}
