/*
 * Holds one mission read from its schema dictionary, with the player's saved progress laid over
 * it. LoadFromDict reads every field, resolves the mission type from its stored key through the
 * data dictionary, and calls LoadFromSavedData last. Saved values of isReward, isUnlock and
 * currentValue therefore replace the schema defaults. Each saved value lives under
 * "<key>_<field>", and each of the three setters writes to it only when the value changes.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// An achievement mission: reach value (shown with the mark, e.g. "m") in its mission type to
    /// earn money. isUnlock, isReward and currentValue are the player's saved progress.
    /// </summary>
    [System.Serializable]
    public class GDEMissionData : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
    {
        /// <summary>
        /// These names serve as both schema field names and saved-key suffixes; for a mission keyed
        /// "dist1", isReward is saved as "dist1_isReward".
        /// </summary>
        static string isRewardKey = "isReward";
        static string isUnlockKey = "isUnlock";
        static string currentValueKey = "currentValue";

        private bool _isReward;
        private bool _isUnlock;
        private int _currentValue;
        private GDEMissionTypeData _missionType;
        private string _missionName;
        private int _value;
        private int _money;
        private string _mark;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetBool(isRewardKey, out _isReward);
            dict.TryGetBool(isUnlockKey, out _isUnlock);
            dict.TryGetInt(currentValueKey, out _currentValue);
            // The type is stored as a key string and resolved to the shared loaded type object,
            // which Data.EqualMissionType compares by Key.
            string missionTypeGuid;
            dict.TryGetString("missionType", out missionTypeGuid);
            GDEDataManager.DataDictionary.TryGetCustom(missionTypeGuid, out _missionType);
            dict.TryGetString("missionName", out _missionName);
            dict.TryGetInt("value", out _value);
            dict.TryGetInt("money", out _money);
            dict.TryGetString("mark", out _mark);
            // This has to come last, so that saved progress overrides the defaults read above.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The value just read from the schema is passed as the default, so a mission with no
            // saved entry keeps its schema value.
            _isReward = GDEDataManager.GetBool(_key + "_" + isRewardKey, _isReward);
            _isUnlock = GDEDataManager.GetBool(_key + "_" + isUnlockKey, _isUnlock);
            _currentValue = GDEDataManager.GetInt(_key + "_" + currentValueKey, _currentValue);
        }

        public bool isReward
        {
            get { return _isReward; }
            set
            {
                // Assigning the value it already has skips the write, so setting isReward to true
                // twice saves it only once.
                if (_isReward != value)
                {
                    _isReward = value;
                    GDEDataManager.SetBool(_key + "_" + isRewardKey, _isReward);
                }
            }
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

        public int currentValue
        {
            get { return _currentValue; }
            set
            {
                // Progress is saved only on change; setting 120 when the value is already 120 does
                // nothing.
                if (_currentValue != value)
                {
                    _currentValue = value;
                    GDEDataManager.SetInt(_key + "_" + currentValueKey, _currentValue);
                }
            }
        }

        public GDEMissionTypeData missionType { get { return _missionType; } }
        public string missionName { get { return _missionName; } }
        public int value { get { return _value; } }
        public int money { get { return _money; } }
        public string mark { get { return _mark; } }
    }
}
