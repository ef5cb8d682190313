namespace GameDataEditor
{
    using UnityEngine;
    using System.Collections.Generic;
    
    /// <summary>
    /// One car's schema values plus the player's saved overrides. Reads come from the private
    /// fields. Each scalar setter writes its own saved entry straight away. The three lists are
    /// only written when their Set_ method is called.
    /// </summary>
    [System.Serializable]
    public class GDECarData : IGDEData,
        IGDEPropertyIsUnlock, IGDEPropertyUnLockItem, IGDEPropertyNowHull, IGDEPropertyNowGun, IGDEPropertyNowSaw, IGDEPropertyGarageLevel, IGDEPropertyCarSpeed, IGDEPropertyCarSpeedInitShow, IGDEPropertyLuck, IGDEPropertyLuckInitShow, IGDEPropertyWheelFriction, IGDEPropertyRotatePower, IGDEPropertyRotateMaxSpeed, IGDEPropertyMotoForceAddSpeed, IGDEPropertyMotoMaxForce, IGDEPropertyAddBoostSpeed, IGDEPropertyBigBoostTime, IGDEPropertyBigBoostTimeInitShow, IGDEPropertyBigBoostSpeed, IGDEPropertySmallBoostTime, IGDEPropertySmallBoostSpeed, IGDEPropertyResetTime, IGDEPropertySubSpeedScale, IGDEPropertyWheellevel, IGDEPropertyMotolevel, IGDEPropertyNoslevel, IGDEPropertyRotatelevel, IGDEPropertyLucklevel, IGDEPropertyExpirationdate, IGDEPropertySkillKeyWord, IGDEPropertySkill
    {
		#region Keys
        /// <summary>
        /// Each of these strings does three jobs. It is the lookup key in the schema dictionary,
        /// the suffix of the saved entry name, and the key passed to ResetToDefault. Renaming one
        /// orphans the player's saved value for that field, and the schema value would then be used
        /// instead.
        /// </summary>
        static string isUnlockKey = "isUnlock"; 
        static string garageLevelKey = "garageLevel"; 
        static string luckInitShowKey = "luckInitShow"; 
        static string wheellevelKey = "wheellevel"; 
        static string motolevelKey = "motolevel"; 
        static string noslevelKey = "noslevel"; 
        static string rotatelevelKey = "rotatelevel"; 
        static string lucklevelKey = "lucklevel"; 
        static string expirationdateKey = "expirationdate"; 
        static string carSpeedKey = "carSpeed"; 
        static string carSpeedInitShowKey = "carSpeedInitShow"; 
        static string luckKey = "luck"; 
        static string wheelFrictionKey = "wheelFriction"; 
        static string rotatePowerKey = "rotatePower"; 
        static string rotateMaxSpeedKey = "rotateMaxSpeed"; 
        static string motoForceAddSpeedKey = "motoForceAddSpeed"; 
        static string motoMaxForceKey = "motoMaxForce"; 
        static string addBoostSpeedKey = "addBoostSpeed"; 
        static string bigBoostTimeKey = "bigBoostTime"; 
        static string bigBoostTimeInitShowKey = "bigBoostTimeInitShow"; 
        static string bigBoostSpeedKey = "bigBoostSpeed"; 
        static string smallBoostTimeKey = "smallBoostTime"; 
        static string smallBoostSpeedKey = "smallBoostSpeed"; 
        static string resetTimeKey = "resetTime"; 
        static string subSpeedScaleKey = "subSpeedScale"; 
        static string nowHullKey = "nowHull"; 
        static string nowGunKey = "nowGun"; 
        static string nowSawKey = "nowSaw"; 
        static string skillKeyWordKey = "skillKeyWord"; 
        static string skillKey = "skill"; 
        static string unLockItemKey = "unLockItem"; 
        static string gunListKey = "gunList"; 
        static string sawListKey = "sawList"; 
        static string hullListKey = "hullList"; 
		#endregion

		#region Schema Variables
        /// <summary>
        /// Unity serializes private fields only when they carry this attribute. The public list
        /// fields below are serialized without it.
        /// </summary>
        [SerializeField]
        private bool _isUnlock; 
        [SerializeField]
        private int _garageLevel; 
        [SerializeField]
        private float _carSpeed; 
        [SerializeField]
        private float _carSpeedInitShow; 
        [SerializeField]
        private float _luck; 
        [SerializeField]
        private int _luckInitShow; 
        [SerializeField]
        private float _wheelFriction; 
        [SerializeField]
        private float _rotatePower; 
        [SerializeField]
        private float _rotateMaxSpeed; 
        [SerializeField]
        private float _motoForceAddSpeed; 
        [SerializeField]
        private float _motoMaxForce; 
        [SerializeField]
        private float _addBoostSpeed; 
        [SerializeField]
        private float _bigBoostTime; 
        [SerializeField]
        private float _bigBoostTimeInitShow; 
        [SerializeField]
        private float _bigBoostSpeed; 
        [SerializeField]
        private float _smallBoostTime; 
        [SerializeField]
        private float _smallBoostSpeed; 
        [SerializeField]
        private float _resetTime; 
        [SerializeField]
        private float _subSpeedScale; 
        [SerializeField]
        private int _wheellevel; 
        [SerializeField]
        private int _motolevel; 
        [SerializeField]
        private int _noslevel; 
        [SerializeField]
        private int _rotatelevel; 
        [SerializeField]
        private int _lucklevel; 
        [SerializeField]
        private int _expirationdate; 
        [SerializeField]
        private string _nowHull; 
        [SerializeField]
        private string _nowGun; 
        [SerializeField]
        private string _nowSaw; 
        [SerializeField]
        private string _skillKeyWord; 
        [SerializeField]
        private string _skill; 
        [SerializeField]
        private GDEUnLockItemData _unLockItem; 
        /// <summary>
        /// These lists are public fields with no setter. Adding, removing or replacing elements
        /// writes nothing. Call Set_gunList, Set_sawList or Set_hullList to store a change.
        /// </summary>
        public List<string> gunList; 
        public List<string> sawList; 
		public List<GDEItemData> hullList; 
		#endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public GDECarData()
        {
            // An item built this way has no key until LoadFromDict or LoadFromSavedData assigns
            // one. Setters used before that write entries that are not tied to any item's key.
            _key = string.Empty;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GameDataEditor.GDECarData"/> class.
        /// </summary>
        /// <param name='key'>
        /// Key.
        /// </param>
        public GDECarData(string key)
        {
            // Only the key is set here. Every field keeps its C# default until one of the load
            // methods runs.
            _key = key;
        }
        #endregion
		
		#region Load Methods

        /// <summary>
        /// Loads all data from a dictionary.
        /// Useful when populating data from the internet.
        /// </summary>
        /// <param name='dataKey'>
        /// Data key. This is the GUID for this item's data
        /// </param>
        /// <param name='dict'>
        /// Dictionary containing the data we'll load from.
        /// </param>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is set first because LoadFromSavedData and every setter build their
            // saved-entry names from it, as key + "_" + field key. For a key K, carSpeed is saved
            // under "K_carSpeed".
            _key = dataKey;
            
            // If the passed-in dictionary is null, no input was provided. Load data from memory instead.
            // Otherwise, load the data from the dictionary.
            if (dict == null)
            {
                // A null dictionary means no schema input is available. Only saved values are
                // read, with the current field values as defaults.
                LoadFromSavedData(dataKey);
                return;
            } 
            else 
            {
                // Bool
                dict.TryGetBool(isUnlockKey, out _isUnlock);
                // Int
                dict.TryGetInt(garageLevelKey, out _garageLevel);
                // Float
                dict.TryGetFloat(carSpeedKey, out _carSpeed);
                // Float
                dict.TryGetFloat(carSpeedInitShowKey, out _carSpeedInitShow);
                // Float
                dict.TryGetFloat(luckKey, out _luck);
                // Int
                dict.TryGetInt(luckInitShowKey, out _luckInitShow);
                // Float
                dict.TryGetFloat(wheelFrictionKey, out _wheelFriction);
                // Float
                dict.TryGetFloat(rotatePowerKey, out _rotatePower);
                // Float
                dict.TryGetFloat(rotateMaxSpeedKey, out _rotateMaxSpeed);
                // Float
                dict.TryGetFloat(motoForceAddSpeedKey, out _motoForceAddSpeed);
                // Float
                dict.TryGetFloat(motoMaxForceKey, out _motoMaxForce);
                // Float
                dict.TryGetFloat(addBoostSpeedKey, out _addBoostSpeed);
                // Float
                dict.TryGetFloat(bigBoostTimeKey, out _bigBoostTime);
                // Float
                dict.TryGetFloat(bigBoostTimeInitShowKey, out _bigBoostTimeInitShow);
                // Float
                dict.TryGetFloat(bigBoostSpeedKey, out _bigBoostSpeed);
                // Float
                dict.TryGetFloat(smallBoostTimeKey, out _smallBoostTime);
                // Float
                dict.TryGetFloat(smallBoostSpeedKey, out _smallBoostSpeed);
                // Float
                dict.TryGetFloat(resetTimeKey, out _resetTime);
                // Float
                dict.TryGetFloat(subSpeedScaleKey, out _subSpeedScale);
                // Int
                dict.TryGetInt(wheellevelKey, out _wheellevel);
                // Int
                dict.TryGetInt(motolevelKey, out _motolevel);
                // Int
                dict.TryGetInt(noslevelKey, out _noslevel);
                // Int
                dict.TryGetInt(rotatelevelKey, out _rotatelevel);
                // Int
                dict.TryGetInt(lucklevelKey, out _lucklevel);
                // Int
                dict.TryGetInt(expirationdateKey, out _expirationdate);
                // GDEItemData
                dict.TryGetString(nowHullKey, out _nowHull);
                // GDEItemData
                dict.TryGetString(nowGunKey, out _nowGun);
                // GDEItemData
                dict.TryGetString(nowSawKey, out _nowSaw);
                // String
                dict.TryGetString(skillKeyWordKey, out _skillKeyWord);
                // GDESkillData
                dict.TryGetString(skillKey, out _skill);
                // GUID Key
				string unLockItemGuid; 
                // The unlock item is stored as a key string, not inline data. It has to be
                // resolved against the shared DataDictionary, so the field ends up referring to
                // the same object every other holder of that key gets.
                dict.TryGetString(unLockItemKey, out unLockItemGuid);
                // The resolved item is the shared instance from DataDictionary, so other holders
                // of the same key see changes made through this reference.
                GDEDataManager.DataDictionary.TryGetCustom(unLockItemGuid, out _unLockItem);
                // List
                dict.TryGetStringList(gunListKey, out gunList);
                // List
                dict.TryGetStringList(sawListKey, out sawList);
                // Custom List
                dict.TryGetCustomList(hullListKey, out hullList);
                // Saved progress is applied after the schema values on purpose. LoadFromSavedData
                // uses each field's current value as the fallback, so any entry the player has
                // changed overrides the schema value and every other field keeps it. Running this
                // before the schema reads would let schema defaults overwrite the player's
                // progress.
                LoadFromSavedData(dataKey);
            }
        }
        
        /// <summary>
        /// Loads all data from saved memory.
        /// The memory is typically the nested PlayerPrefs dictionary the gets created by <see cref="GameDataEditor.GDEDataManager"/>.
        /// </summary>
        /// <param name='dataKey'>
        /// Data key. This is the GUID for this item's data.
        /// </param>
        public override void LoadFromSavedData(string dataKey)
        {
            
            // Every read below passes the field's current value as the default. After
            // LoadFromDict, that means "schema value unless a saved entry exists". On a fresh
            // instance loaded through the null-dictionary path, fields with no saved entry keep
            // their C# defaults: false, 0, 0f or null.
            _key = dataKey;
            // Bool
            _isUnlock = GDEDataManager.GetBool(_key + "_" + isUnlockKey, _isUnlock);
            // Int
            _garageLevel = GDEDataManager.GetInt(_key + "_" + garageLevelKey, _garageLevel);
            // Float
            _carSpeed = GDEDataManager.GetFloat(_key + "_" + carSpeedKey, _carSpeed);
            // Float
            _carSpeedInitShow = GDEDataManager.GetFloat(_key + "_" + carSpeedInitShowKey, _carSpeedInitShow);
            // Float
            _luck = GDEDataManager.GetFloat(_key + "_" + luckKey, _luck);
            // Int
            _luckInitShow = GDEDataManager.GetInt(_key + "_" + luckInitShowKey, _luckInitShow);
            // Float
            _wheelFriction = GDEDataManager.GetFloat(_key + "_" + wheelFrictionKey, _wheelFriction);
            // Float
            _rotatePower = GDEDataManager.GetFloat(_key + "_" + rotatePowerKey, _rotatePower);
            // Float
            _rotateMaxSpeed = GDEDataManager.GetFloat(_key + "_" + rotateMaxSpeedKey, _rotateMaxSpeed);
            // Float
            _motoForceAddSpeed = GDEDataManager.GetFloat(_key + "_" + motoForceAddSpeedKey, _motoForceAddSpeed);
            // Float
            _motoMaxForce = GDEDataManager.GetFloat(_key + "_" + motoMaxForceKey, _motoMaxForce);
            // Float
            _addBoostSpeed = GDEDataManager.GetFloat(_key + "_" + addBoostSpeedKey, _addBoostSpeed);
            // Float
            _bigBoostTime = GDEDataManager.GetFloat(_key + "_" + bigBoostTimeKey, _bigBoostTime);
            // Float
            _bigBoostTimeInitShow = GDEDataManager.GetFloat(_key + "_" + bigBoostTimeInitShowKey, _bigBoostTimeInitShow);
            // Float
            _bigBoostSpeed = GDEDataManager.GetFloat(_key + "_" + bigBoostSpeedKey, _bigBoostSpeed);
            // Float
            _smallBoostTime = GDEDataManager.GetFloat(_key + "_" + smallBoostTimeKey, _smallBoostTime);
            // Float
            _smallBoostSpeed = GDEDataManager.GetFloat(_key + "_" + smallBoostSpeedKey, _smallBoostSpeed);
            // Float
            _resetTime = GDEDataManager.GetFloat(_key + "_" + resetTimeKey, _resetTime);
            // Float
            _subSpeedScale = GDEDataManager.GetFloat(_key + "_" + subSpeedScaleKey, _subSpeedScale);
            // Int
            _wheellevel = GDEDataManager.GetInt(_key + "_" + wheellevelKey, _wheellevel);
            // Int
            _motolevel = GDEDataManager.GetInt(_key + "_" + motolevelKey, _motolevel);
            // Int
            _noslevel = GDEDataManager.GetInt(_key + "_" + noslevelKey, _noslevel);
            // Int
            _rotatelevel = GDEDataManager.GetInt(_key + "_" + rotatelevelKey, _rotatelevel);
            // Int
            _lucklevel = GDEDataManager.GetInt(_key + "_" + lucklevelKey, _lucklevel);
            // Int
            _expirationdate = GDEDataManager.GetInt(_key + "_" + expirationdateKey, _expirationdate);
            // GDEItemData
            _nowHull = GDEDataManager.GetString(_key + "_" + nowHullKey, _nowHull);
            // GDEItemData
            _nowGun = GDEDataManager.GetString(_key + "_" + nowGunKey, _nowGun);
            // GDEItemData
            _nowSaw = GDEDataManager.GetString(_key + "_" + nowSawKey, _nowSaw);
            // String
            _skillKeyWord = GDEDataManager.GetString(_key + "_" + skillKeyWordKey, _skillKeyWord);
            // GDESkillData
            _skill = GDEDataManager.GetString(_key + "_" + skillKey, _skill);
            // GUID Key
            _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
            // List
            gunList = GDEDataManager.GetStringList(_key + "_" + gunListKey, gunList);
            // List
            sawList = GDEDataManager.GetStringList(_key + "_" + sawListKey, sawList);
            // Custom List
            hullList = GDEDataManager.GetCustomList(_key + "_" + hullListKey, hullList);
        }
        #endregion

        #region Getters and Setters

        /// <summary>
        /// This GDE item's Bool isUnlock property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value><c>true</c> if this instance is unlock; otherwise, <c>false</c>.</value>
        public bool isUnlock
        {
            // Getters return only the in-memory field. Saved data is read only during a load or
            // reset.
            get 
            { 
                return _isUnlock;
            }
            set 
            { 
                // The write is skipped when the value is unchanged. Assigning the current value
                // again does not touch saved data and does not create an override entry.
                if (_isUnlock != value)
                {
                    _isUnlock = value;
                    GDEDataManager.SetBool(_key + "_" + isUnlockKey, _isUnlock);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int garageLevel property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The garage level.</value>
        public int garageLevel
        {
            get 
            { 
                return _garageLevel;
            }
            set 
            { 
                if (_garageLevel != value)
                {
                    _garageLevel = value;
                    GDEDataManager.SetInt(_key + "_" + garageLevelKey, _garageLevel);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int luckInitShow property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The luck init show.</value>
        public int luckInitShow
        {
            get 
            { 
                return _luckInitShow;
            }
            set 
            { 
                if (_luckInitShow != value)
                {
                    _luckInitShow = value;
                    GDEDataManager.SetInt(_key + "_" + luckInitShowKey, _luckInitShow);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int wheellevel property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The wheellevel.</value>
        public int wheellevel
        {
            get 
            { 
                return _wheellevel;
            }
            set 
            { 
                if (_wheellevel != value)
                {
                    _wheellevel = value;
                    GDEDataManager.SetInt(_key + "_" + wheellevelKey, _wheellevel);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int motolevel property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The motolevel.</value>
        public int motolevel
        {
            get 
            { 
                return _motolevel;
            }
            set 
            { 
                if (_motolevel != value)
                {
                    _motolevel = value;
                    GDEDataManager.SetInt(_key + "_" + motolevelKey, _motolevel);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int noslevel property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The noslevel.</value>
        public int noslevel
        {
            get 
            { 
                return _noslevel;
            }
            set 
            { 
                if (_noslevel != value)
                {
                    _noslevel = value;
                    GDEDataManager.SetInt(_key + "_" + noslevelKey, _noslevel);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int rotatelevel property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The rotatelevel.</value>
        public int rotatelevel
        {
            get 
            { 
                return _rotatelevel;
            }
            set 
            { 
                if (_rotatelevel != value)
                {
                    _rotatelevel = value;
                    GDEDataManager.SetInt(_key + "_" + rotatelevelKey, _rotatelevel);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int lucklevel property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The lucklevel.</value>
        public int lucklevel
        {
            get 
            { 
                return _lucklevel;
            }
            set 
            { 
                if (_lucklevel != value)
                {
                    _lucklevel = value;
                    GDEDataManager.SetInt(_key + "_" + lucklevelKey, _lucklevel);
                }
            }
        }

        /// <summary>
        /// This GDE item's Int expirationdate property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The expirationdate.</value>
        public int expirationdate
        {
            get 
            { 
                return _expirationdate;
            }
            set 
            { 
                if (_expirationdate != value)
                {
                    _expirationdate = value;
                    GDEDataManager.SetInt(_key + "_" + expirationdateKey, _expirationdate);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float carSpeed property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The car speed.</value>
        public float carSpeed
        {
            get 
            { 
                return _carSpeed;
            }
            set 
            { 
                // The comparison is exact float equality. Any difference, however small, counts as
                // a change and is saved.
                if (_carSpeed != value)
                {
                    _carSpeed = value;
                    GDEDataManager.SetFloat(_key + "_" + carSpeedKey, _carSpeed);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float carSpeedInitShow property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The car speed init show.</value>
        public float carSpeedInitShow
        {
            get 
            { 
                return _carSpeedInitShow;
            }
            set 
            { 
                if (_carSpeedInitShow != value)
                {
                    _carSpeedInitShow = value;
                    GDEDataManager.SetFloat(_key + "_" + carSpeedInitShowKey, _carSpeedInitShow);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float luck property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The luck.</value>
        public float luck
        {
            get 
            { 
                return _luck;
            }
            set 
            { 
                if (_luck != value)
                {
                    _luck = value;
                    GDEDataManager.SetFloat(_key + "_" + luckKey, _luck);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float wheelFriction property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The wheel friction.</value>
        public float wheelFriction
        {
            get 
            { 
                return _wheelFriction;
            }
            set 
            { 
                if (_wheelFriction != value)
                {
                    _wheelFriction = value;
                    GDEDataManager.SetFloat(_key + "_" + wheelFrictionKey, _wheelFriction);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float rotatePower property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The rotate power.</value>
        public float rotatePower
        {
            get 
            { 
                return _rotatePower;
            }
            set 
            { 
                if (_rotatePower != value)
                {
                    _rotatePower = value;
                    GDEDataManager.SetFloat(_key + "_" + rotatePowerKey, _rotatePower);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float rotateMaxSpeed property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The rotate max speed.</value>
        public float rotateMaxSpeed
        {
            get 
            { 
                return _rotateMaxSpeed;
            }
            set 
            { 
                if (_rotateMaxSpeed != value)
                {
                    _rotateMaxSpeed = value;
                    GDEDataManager.SetFloat(_key + "_" + rotateMaxSpeedKey, _rotateMaxSpeed);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float motoForceAddSpeed property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The moto force add speed.</value>
        public float motoForceAddSpeed
        {
            get 
            { 
                return _motoForceAddSpeed;
            }
            set 
            { 
                if (_motoForceAddSpeed != value)
                {
                    _motoForceAddSpeed = value;
                    GDEDataManager.SetFloat(_key + "_" + motoForceAddSpeedKey, _motoForceAddSpeed);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float motoMaxForce property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The moto max force.</value>
        public float motoMaxForce
        {
            get 
            { 
                return _motoMaxForce;
            }
            set 
            { 
                if (_motoMaxForce != value)
                {
                    _motoMaxForce = value;
                    GDEDataManager.SetFloat(_key + "_" + motoMaxForceKey, _motoMaxForce);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float addBoostSpeed property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The add boost speed.</value>
        public float addBoostSpeed
        {
            get 
            { 
                return _addBoostSpeed;
            }
            set 
            { 
                if (_addBoostSpeed != value)
                {
                    _addBoostSpeed = value;
                    GDEDataManager.SetFloat(_key + "_" + addBoostSpeedKey, _addBoostSpeed);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float bigBoostTime property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The big boost time.</value>
        public float bigBoostTime
        {
            get 
            { 
                return _bigBoostTime;
            }
            set 
            { 
                if (_bigBoostTime != value)
                {
                    _bigBoostTime = value;
                    GDEDataManager.SetFloat(_key + "_" + bigBoostTimeKey, _bigBoostTime);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float bigBoostTimeInitShow property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The big boost time init show.</value>
        public float bigBoostTimeInitShow
        {
            get 
            { 
                return _bigBoostTimeInitShow;
            }
            set 
            { 
                if (_bigBoostTimeInitShow != value)
                {
                    _bigBoostTimeInitShow = value;
                    GDEDataManager.SetFloat(_key + "_" + bigBoostTimeInitShowKey, _bigBoostTimeInitShow);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float bigBoostSpeed property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The big boost speed.</value>
        public float bigBoostSpeed
        {
            get 
            { 
                return _bigBoostSpeed;
            }
            set 
            { 
                if (_bigBoostSpeed != value)
                {
                    _bigBoostSpeed = value;
                    GDEDataManager.SetFloat(_key + "_" + bigBoostSpeedKey, _bigBoostSpeed);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float smallBoostTime property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The small boost time.</value>
        public float smallBoostTime
        {
            get 
            { 
                return _smallBoostTime;
            }
            set 
            { 
                if (_smallBoostTime != value)
                {
                    _smallBoostTime = value;
                    GDEDataManager.SetFloat(_key + "_" + smallBoostTimeKey, _smallBoostTime);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float smallBoostSpeed property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The small boost speed.</value>
        public float smallBoostSpeed
        {
            get 
            { 
                return _smallBoostSpeed;
            }
            set 
            { 
                if (_smallBoostSpeed != value)
                {
                    _smallBoostSpeed = value;
                    GDEDataManager.SetFloat(_key + "_" + smallBoostSpeedKey, _smallBoostSpeed);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float resetTime property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The reset time.</value>
        public float resetTime
        {
            get 
            { 
                return _resetTime;
            }
            set 
            { 
                if (_resetTime != value)
                {
                    _resetTime = value;
                    GDEDataManager.SetFloat(_key + "_" + resetTimeKey, _resetTime);
                }
            }
        }

        /// <summary>
        /// This GDE item's Float subSpeedScale property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The sub speed scale.</value>
        public float subSpeedScale
        {
            get 
            { 
                return _subSpeedScale;
            }
            set 
            { 
                if (_subSpeedScale != value)
                {
                    _subSpeedScale = value;
                    GDEDataManager.SetFloat(_key + "_" + subSpeedScaleKey, _subSpeedScale);
                }
            }
        }

        /// <summary>
        /// This GDE item's Reference nowHull property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The now hull.</value>
        public string nowHull
        {
            // The hull is held as a key string, separate from hullList. Changing one does not
            // change the other.
            get 
            { 
                return _nowHull;
            }
            set 
            { 
                // String inequality in C# compares contents. Assigning an equal string held in
                // another instance does not trigger a save.
                if (_nowHull != value)
                {
                    _nowHull = value;
                    // A null string is passed through unchanged, and how it is stored depends on
                    // GDEDataManager.SetString.
                    GDEDataManager.SetString(_key + "_" + nowHullKey, _nowHull);
                }
            }
        }

        /// <summary>
        /// This GDE item's Reference nowGun property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The now gun.</value>
        public string nowGun
        {
            // The gun is held as a key string, separate from gunList. Setting one does not update
            // the other.
            get 
            { 
                return _nowGun;
            }
            set 
            { 
                if (_nowGun != value)
                {
                    _nowGun = value;
                    GDEDataManager.SetString(_key + "_" + nowGunKey, _nowGun);
                }
            }
        }

        /// <summary>
        /// This GDE item's Reference nowSaw property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The now saw.</value>
        public string nowSaw
        {
            // The saw is held as a key string, separate from sawList. Keep the two consistent by
            // hand if callers expect it.
            get 
            { 
                return _nowSaw;
            }
            set 
            { 
                if (_nowSaw != value)
                {
                    _nowSaw = value;
                    GDEDataManager.SetString(_key + "_" + nowSawKey, _nowSaw);
                }
            }
        }

        /// <summary>
        /// This GDE item's String skillKeyWord property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The skill key word.</value>
        public string skillKeyWord
        {
            get 
            { 
                return _skillKeyWord;
            }
            set 
            { 
                if (_skillKeyWord != value)
                {
                    _skillKeyWord = value;
                    GDEDataManager.SetString(_key + "_" + skillKeyWordKey, _skillKeyWord);
                }
            }
        }

        /// <summary>
        /// This GDE item's Reference skill property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The skill.</value>
        public string skill
        {
            // The skill is held as a key string. Resolving it to skill data is left to the caller.
            get 
            { 
                return _skill;
            }
            set 
            { 
                if (_skill != value)
                {
                    _skill = value;
                    GDEDataManager.SetString(_key + "_" + skillKey, _skill);
                }
            }
        }

        /// <summary>
        /// This GDE item's GDEUnLockItem unLockItem property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>)
        /// </summary>
        /// <value>The un lock item.</value>
        public GDEUnLockItemData unLockItem
        {
            get 
            { 
                return _unLockItem;
            }
            set 
            { 
                // The write happens only when the != operator reports a change. Mutating fields of
                // the current item does not pass through here; that item saves its own values.
                if (_unLockItem != value)
                {
                    _unLockItem = value;
                    // Stored as a reference under this car's key. The item's own data is saved
                    // separately by that item.
                    GDEDataManager.SetCustom(_key + "_" + unLockItemKey, _unLockItem);
                }
            }
        }

        /// <summary>
        /// This GDE item's List gunList property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>).
        /// List information is inherently part of the main saving system (via. .Save()), but there are cases where you may
        /// only want to save/update a particular list. You can do that here.
        /// </summary>
        public void Set_gunList()
        {
            // List
            GDEDataManager.SetStringList(_key + "_" + gunListKey, gunList);
        }

        /// <summary>
        /// This GDE item's List sawList property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>).
        /// List information is inherently part of the main saving system (via. .Save()), but there are cases where you may
        /// only want to save/update a particular list. You can do that here.
        /// </summary>
        public void Set_sawList()
        {
            // List
            GDEDataManager.SetStringList(_key + "_" + sawListKey, sawList);
        }

        /// <summary>
        /// This GDE item's Custom_List hullList property.
        /// Creates a nested PlayerPrefs entry (via.<see cref="GameDataEditor.GDEDataManager"/>).
        /// List information is inherently part of the main saving system (via. .Save()), but there are cases where you may
        /// only want to save/update a particular list. You can do that here.
        /// </summary>
        public void Set_hullList()
        {
            // Custom List
            GDEDataManager.SetCustomList(_key + "_" + hullListKey, hullList);
        }

        #endregion

        #region Reset Methods
        /// <summary>
        /// Resets the bool isUnlock property to its schema default.
        /// </summary>
        public void Reset_isUnlock()
        {
            // Resetting is two steps. First, clear the saved override. Second, reread the schema
            // value straight into the field. The setter is bypassed, so no new override entry is
            // written back.
            GDEDataManager.ResetToDefault(_key, isUnlockKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            // This reads the schema dictionary, not saved data. The field holds the schema default
            // even though the saved entry was only just cleared.
            data.TryGetBool(isUnlockKey, out _isUnlock);
        }

        /// <summary>
        /// Resets the int garageLevel property to its schema default.
        /// </summary>
        public void Reset_garageLevel()
        {
            // Same pattern as Reset_isUnlock. Clear the saved entry, then load the schema default
            // straight into the field without going through the setter.
            GDEDataManager.ResetToDefault(_key, garageLevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(garageLevelKey, out _garageLevel);
        }

        /// <summary>
        /// Resets the int luckInitShow property to its schema default.
        /// </summary>
        public void Reset_luckInitShow()
        {
            GDEDataManager.ResetToDefault(_key, luckInitShowKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(luckInitShowKey, out _luckInitShow);
        }

        /// <summary>
        /// Resets the int wheellevel property to its schema default.
        /// </summary>
        public void Reset_wheellevel()
        {
            GDEDataManager.ResetToDefault(_key, wheellevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(wheellevelKey, out _wheellevel);
        }

        /// <summary>
        /// Resets the int motolevel property to its schema default.
        /// </summary>
        public void Reset_motolevel()
        {
            GDEDataManager.ResetToDefault(_key, motolevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(motolevelKey, out _motolevel);
        }

        /// <summary>
        /// Resets the int noslevel property to its schema default.
        /// </summary>
        public void Reset_noslevel()
        {
            GDEDataManager.ResetToDefault(_key, noslevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(noslevelKey, out _noslevel);
        }

        /// <summary>
        /// Resets the int rotatelevel property to its schema default.
        /// </summary>
        public void Reset_rotatelevel()
        {
            GDEDataManager.ResetToDefault(_key, rotatelevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(rotatelevelKey, out _rotatelevel);
        }

        /// <summary>
        /// Resets the int lucklevel property to its schema default.
        /// </summary>
        public void Reset_lucklevel()
        {
            GDEDataManager.ResetToDefault(_key, lucklevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(lucklevelKey, out _lucklevel);
        }

        /// <summary>
        /// Resets the int expirationdate property to its schema default.
        /// </summary>
        public void Reset_expirationdate()
        {
            GDEDataManager.ResetToDefault(_key, expirationdateKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt(expirationdateKey, out _expirationdate);
        }

        /// <summary>
        /// Resets the float carSpeed property to its schema default.
        /// </summary>
        public void Reset_carSpeed()
        {
            // Same pattern. The field takes the schema float, and no override is written back.
            GDEDataManager.ResetToDefault(_key, carSpeedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(carSpeedKey, out _carSpeed);
        }

        /// <summary>
        /// Resets the float carSpeedInitShow property to its schema default.
        /// </summary>
        public void Reset_carSpeedInitShow()
        {
            GDEDataManager.ResetToDefault(_key, carSpeedInitShowKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(carSpeedInitShowKey, out _carSpeedInitShow);
        }

        /// <summary>
        /// Resets the float luck property to its schema default.
        /// </summary>
        public void Reset_luck()
        {
            GDEDataManager.ResetToDefault(_key, luckKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(luckKey, out _luck);
        }

        /// <summary>
        /// Resets the float wheelFriction property to its schema default.
        /// </summary>
        public void Reset_wheelFriction()
        {
            GDEDataManager.ResetToDefault(_key, wheelFrictionKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(wheelFrictionKey, out _wheelFriction);
        }

        /// <summary>
        /// Resets the float rotatePower property to its schema default.
        /// </summary>
        public void Reset_rotatePower()
        {
            GDEDataManager.ResetToDefault(_key, rotatePowerKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(rotatePowerKey, out _rotatePower);
        }

        /// <summary>
        /// Resets the float rotateMaxSpeed property to its schema default.
        /// </summary>
        public void Reset_rotateMaxSpeed()
        {
            GDEDataManager.ResetToDefault(_key, rotateMaxSpeedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(rotateMaxSpeedKey, out _rotateMaxSpeed);
        }

        /// <summary>
        /// Resets the float motoForceAddSpeed property to its schema default.
        /// </summary>
        public void Reset_motoForceAddSpeed()
        {
            GDEDataManager.ResetToDefault(_key, motoForceAddSpeedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(motoForceAddSpeedKey, out _motoForceAddSpeed);
        }

        /// <summary>
        /// Resets the float motoMaxForce property to its schema default.
        /// </summary>
        public void Reset_motoMaxForce()
        {
            GDEDataManager.ResetToDefault(_key, motoMaxForceKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(motoMaxForceKey, out _motoMaxForce);
        }

        /// <summary>
        /// Resets the float addBoostSpeed property to its schema default.
        /// </summary>
        public void Reset_addBoostSpeed()
        {
            GDEDataManager.ResetToDefault(_key, addBoostSpeedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(addBoostSpeedKey, out _addBoostSpeed);
        }

        /// <summary>
        /// Resets the float bigBoostTime property to its schema default.
        /// </summary>
        public void Reset_bigBoostTime()
        {
            GDEDataManager.ResetToDefault(_key, bigBoostTimeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(bigBoostTimeKey, out _bigBoostTime);
        }

        /// <summary>
        /// Resets the float bigBoostTimeInitShow property to its schema default.
        /// </summary>
        public void Reset_bigBoostTimeInitShow()
        {
            GDEDataManager.ResetToDefault(_key, bigBoostTimeInitShowKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(bigBoostTimeInitShowKey, out _bigBoostTimeInitShow);
        }

        /// <summary>
        /// Resets the float bigBoostSpeed property to its schema default.
        /// </summary>
        public void Reset_bigBoostSpeed()
        {
            GDEDataManager.ResetToDefault(_key, bigBoostSpeedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(bigBoostSpeedKey, out _bigBoostSpeed);
        }

        /// <summary>
        /// Resets the float smallBoostTime property to its schema default.
        /// </summary>
        public void Reset_smallBoostTime()
        {
            GDEDataManager.ResetToDefault(_key, smallBoostTimeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(smallBoostTimeKey, out _smallBoostTime);
        }

        /// <summary>
        /// Resets the float smallBoostSpeed property to its schema default.
        /// </summary>
        public void Reset_smallBoostSpeed()
        {
            GDEDataManager.ResetToDefault(_key, smallBoostSpeedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(smallBoostSpeedKey, out _smallBoostSpeed);
        }

        /// <summary>
        /// Resets the float resetTime property to its schema default.
        /// </summary>
        public void Reset_resetTime()
        {
            GDEDataManager.ResetToDefault(_key, resetTimeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(resetTimeKey, out _resetTime);
        }

        /// <summary>
        /// Resets the float subSpeedScale property to its schema default.
        /// </summary>
        public void Reset_subSpeedScale()
        {
            GDEDataManager.ResetToDefault(_key, subSpeedScaleKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetFloat(subSpeedScaleKey, out _subSpeedScale);
        }

        /// <summary>
        /// Resets the nowHull property to its schema default.
        /// </summary>
        public void Reset_nowHull()
        {
            GDEDataManager.ResetToDefault(_key, nowHullKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            // This yields the stored key string of the referenced item, not the item itself.
            data.TryGetString(nowHullKey, out _nowHull);
        }

        /// <summary>
        /// Resets the nowGun property to its schema default.
        /// </summary>
        public void Reset_nowGun()
        {
            GDEDataManager.ResetToDefault(_key, nowGunKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString(nowGunKey, out _nowGun);
        }

        /// <summary>
        /// Resets the nowSaw property to its schema default.
        /// </summary>
        public void Reset_nowSaw()
        {
            GDEDataManager.ResetToDefault(_key, nowSawKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString(nowSawKey, out _nowSaw);
        }

        /// <summary>
        /// Resets the string skillKeyWord property to its schema default.
        /// </summary>
        public void Reset_skillKeyWord()
        {
            // Same pattern. The schema string is loaded without going through the setter, so no
            // saved entry is recreated.
            GDEDataManager.ResetToDefault(_key, skillKeyWordKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString(skillKeyWordKey, out _skillKeyWord);
        }

        /// <summary>
        /// Resets the skill property to its schema default.
        /// </summary>
        public void Reset_skill()
        {
            GDEDataManager.ResetToDefault(_key, skillKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString(skillKey, out _skill);
        }

        /// <summary>
        /// Resets the unLockItem property to its schema default.
        /// </summary>
        public void Reset_unLockItem()
        {
            // This clears only this car's stored key for the unlock item. The item is then
            // re-resolved and reset in full below.
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            // The schema stores the unlock item by key. It has to be looked up before it can be
            // used.
            string subKey;
            data.TryGetString(unLockItemKey, out subKey);
            // The schema key resolves to the shared item first. That item then serves as the
            // fallback for the saved lookup on the next line.
            GDEDataManager.DataDictionary.TryGetCustom(subKey, out _unLockItem);
            // Assigning through the property rather than the field means the setter writes the
            // reference only when the saved lookup returns something different from the schema
            // item just resolved. When the two match, nothing new is stored.
            unLockItem = GDEDataManager.GetCustom(_key + "_" + unLockItemKey, _unLockItem);
            // This resets the referenced unlock item's own saved values as well as this car's
            // reference to it. Every other car pointing at the same item sees the reset too.
            unLockItem.ResetAll();
        }

        /// <summary>
        /// Resets the gunList property to its schema default.
        /// </summary>
        public void Reset_gunList()
        {
            // The saved list entry is cleared first, so the schema list read next is what the
            // field holds from now on.
            GDEDataManager.ResetToDefault(_key, gunListKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            // The out parameter replaces the list field. Any reference to the list taken earlier
            // still points at the old list.
            data.TryGetStringList(gunListKey, out gunList);
        }

        /// <summary>
        /// Resets the sawList property to its schema default.
        /// </summary>
        public void Reset_sawList()
        {
            // Same as Reset_gunList. The out parameter replaces the sawList field.
            GDEDataManager.ResetToDefault(_key, sawListKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetStringList(sawListKey, out sawList);
        }

        /// <summary>
        /// Resets the hullList property to its schema default.
        /// </summary>
        public void Reset_hullList()
        {
            // This clears the stored hull list for this car. The items in it are reset one by one
            // further down.
            GDEDataManager.ResetToDefault(_key, hullListKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            // This is the schema list. It serves only as the fallback for the saved lookup on the
            // next line.
            data.TryGetCustomList(hullListKey, out hullList);
            // The saved hull list is read with the schema list as fallback, so the items reset
            // below are the ones this car actually holds.
            hullList = GDEDataManager.GetCustomList(_key + "_" + hullListKey, hullList);
            // Each hull item is reset in its own right. Clearing the list entry alone would leave
            // the items' own saved fields untouched.
            hullList.ForEach(x => 
            {
                // ResetAll on each hull item clears that item's own saved values and reloads its
                // schema defaults.
                x.ResetAll();
            });
		}
		
		
		/// <summary>
        /// Reset all information tied to this item.
        /// </summary>
        public void ResetAll()
        {
            // This clears every saved override for this car. The fields stay unchanged until the
            // LoadFromDict call at the end. The calls are independent of each other, so their
            // order here is not significant.
            GDEDataManager.ResetToDefault(_key, isUnlockKey);
            // This clears only this car's stored reference to the unlock item. The item's own
            // values are handled by Reset_unLockItem below.
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            GDEDataManager.ResetToDefault(_key, nowHullKey);
            // As with the unlock item, this clears only the stored list of hull references. The
            // hull items themselves are reset in Reset_hullList.
            GDEDataManager.ResetToDefault(_key, hullListKey);
            GDEDataManager.ResetToDefault(_key, nowGunKey);
            GDEDataManager.ResetToDefault(_key, gunListKey);
            GDEDataManager.ResetToDefault(_key, nowSawKey);
            GDEDataManager.ResetToDefault(_key, sawListKey);
            GDEDataManager.ResetToDefault(_key, garageLevelKey);
            GDEDataManager.ResetToDefault(_key, carSpeedKey);
            GDEDataManager.ResetToDefault(_key, carSpeedInitShowKey);
            GDEDataManager.ResetToDefault(_key, luckKey);
            GDEDataManager.ResetToDefault(_key, luckInitShowKey);
            GDEDataManager.ResetToDefault(_key, wheelFrictionKey);
            GDEDataManager.ResetToDefault(_key, rotatePowerKey);
            GDEDataManager.ResetToDefault(_key, rotateMaxSpeedKey);
            GDEDataManager.ResetToDefault(_key, motoForceAddSpeedKey);
            GDEDataManager.ResetToDefault(_key, motoMaxForceKey);
            GDEDataManager.ResetToDefault(_key, addBoostSpeedKey);
            GDEDataManager.ResetToDefault(_key, bigBoostTimeKey);
            GDEDataManager.ResetToDefault(_key, bigBoostTimeInitShowKey);
            GDEDataManager.ResetToDefault(_key, bigBoostSpeedKey);
            GDEDataManager.ResetToDefault(_key, smallBoostTimeKey);
            GDEDataManager.ResetToDefault(_key, smallBoostSpeedKey);
            GDEDataManager.ResetToDefault(_key, resetTimeKey);
            GDEDataManager.ResetToDefault(_key, subSpeedScaleKey);
            GDEDataManager.ResetToDefault(_key, wheellevelKey);
            GDEDataManager.ResetToDefault(_key, motolevelKey);
            GDEDataManager.ResetToDefault(_key, noslevelKey);
            GDEDataManager.ResetToDefault(_key, rotatelevelKey);
            GDEDataManager.ResetToDefault(_key, lucklevelKey);
            GDEDataManager.ResetToDefault(_key, expirationdateKey);
            GDEDataManager.ResetToDefault(_key, skillKeyWordKey);
            GDEDataManager.ResetToDefault(_key, skillKey);

            // The ResetToDefault calls above only clear entries stored under this car's key. The
            // unlock item and the hull items keep their own saved values, so they are reset
            // through their own ResetAll via these two calls. The gun and saw lists hold plain
            // strings and need no such step.
            Reset_unLockItem();
            // This runs before the final reload, so hull items are reset while the car still holds
            // the list resolved from saved data.
            Reset_hullList();

            Dictionary<string, object> schemaData;
            // After the clears above, this dictionary holds the schema defaults for this car's
            // key.
            GDEDataManager.Get(_key, out schemaData);
			// By now every saved override for this item has been cleared. LoadFromDict therefore
			// rereads the schema values, and its closing LoadFromSavedData call has nothing left
			// to override them with. This reload is what brings the in-memory fields back in line.
			// Until it runs, the fields still hold the values from before the reset.
			LoadFromDict(_key, schemaData);
        }
        #endregion
	}
}
