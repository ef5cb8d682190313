namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// A shop row (coin pack, the infinite-money pack, a garage class): its name term and how it
    /// is bought.
    /// </summary>
    [System.Serializable]
    public class GDEShopData : IGDEData, IGDEPropertyUnLockItem
    {
        private GDEUnLockItemData _unLockItem;
        private bool _isInfiniteMoney;
        private string _nameText;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            string unLockItemGuid;
            dict.TryGetString("unLockItem", out unLockItemGuid);
            GDEDataManager.DataDictionary.TryGetCustom(unLockItemGuid, out _unLockItem);
            dict.TryGetBool("isInfiniteMoney", out _isInfiniteMoney);
            dict.TryGetString("nameText", out _nameText);
        }

        public GDEUnLockItemData unLockItem { get { return _unLockItem; } }
        public bool isInfiniteMoney { get { return _isInfiniteMoney; } }
        public string nameText { get { return _nameText; } }
    }
}
