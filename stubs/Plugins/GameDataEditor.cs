// Stand-in for the game-data editor plugin's runtime (GDEDataManager, IGDEData and the field-dictionary readers).
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>Base of the generated data classes: an item key plus loading from schema and saved data.</summary>
    public abstract partial class IGDEData
    {
        protected string _key;
        public string Key { get { return _key; } }
        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public virtual void LoadFromSavedData(string dataKey) { _key = dataKey; }
    }

    /// <summary>
    /// Schema data read from a JSON file in Resources (item key -> field dictionary with "_gdeSchema"),
    /// and the player's overrides saved in PlayerPrefs under the key the data classes pass (item key + "_" + field).
    /// </summary>
    public static partial class GDEDataManager
    {
        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();
        // One shared loaded instance per (type, item key), so every holder of a reference sees the same item.
        internal static readonly Dictionary<(Type, string), IGDEData> loaded = new Dictionary<(Type, string), IGDEData>();

        static GDEDataManager() { Host.OnReset += () => loaded.Clear(); }

        public static Dictionary<string, object> DataDictionary { get { return dataDictionary; } }

        public static bool Init(string dataFileName)
        {
            loaded.Clear();
            TextAsset asset = Resources.Load<TextAsset>(dataFileName);
            if (asset == null)
            {
                Debug.LogError("GDEDataManager: data file not found: " + dataFileName);
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
                dataDictionary = FromJson(doc.RootElement) as Dictionary<string, object> ?? new Dictionary<string, object>();
            return true;
        }

        static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = FromJson(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(FromJson(x));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : (object)e.GetSingle();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object o = null;
            data = key != null && dataDictionary.TryGetValue(key, out o) ? o as Dictionary<string, object> : null;
            return data != null;
        }

        /// <summary>Item keys whose "_gdeSchema" equals schema, in file order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (KeyValuePair<string, object> kv in dataDictionary)
            {
                string s;
                if (kv.Value is Dictionary<string, object> d && d.TryGetString("_gdeSchema", out s) && s == schema)
                    dataKeys.Add(kv.Key);
            }
            return dataKeys.Count > 0;
        }

        // Saved values: each getter returns defVal when nothing is saved under key.
        public static bool GetBool(string key, bool defVal) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defVal; }
        public static int GetInt(string key, int defVal) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defVal; }
        public static float GetFloat(string key, float defVal) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : defVal; }
        public static string GetString(string key, string defVal) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defVal; }

        public static List<string> GetStringList(string key, List<string> defVal)
        {
            return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<List<string>>(PlayerPrefs.GetString(key)) : defVal;
        }

        /// <summary>The saved item key resolved to the loaded item; defVal when nothing is saved or the key has no item; null when null was saved.</summary>
        public static T GetCustom<T>(string key, T defVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key)) return defVal;
            string itemKey = PlayerPrefs.GetString(key);
            T item;
            return itemKey == "" ? null : dataDictionary.TryGetCustom(itemKey, out item) ? item : defVal;
        }

        public static List<T> GetCustomList<T>(string key, List<T> defVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key)) return defVal;
            List<string> keys = JsonSerializer.Deserialize<List<string>>(PlayerPrefs.GetString(key));
            if (keys == null) return null;
            var list = new List<T>();
            foreach (string k in keys)
            {
                T item;
                if (dataDictionary.TryGetCustom(k, out item)) list.Add(item);
            }
            return list;
        }

        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }
        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }
        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }
        public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val ?? ""); }
        public static void SetStringList(string key, List<string> val) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(val)); }
        public static void SetCustom<T>(string key, T val) where T : IGDEData { PlayerPrefs.SetString(key, val == null ? "" : val.Key); }

        public static void SetCustomList<T>(string key, List<T> val) where T : IGDEData
        {
            PlayerPrefs.SetString(key, JsonSerializer.Serialize(val == null ? null : val.ConvertAll(x => x == null ? null : x.Key)));
        }

        /// <summary>Deletes the saved value of one field, stored under itemKey + "_" + fieldKey as the setters receive it.</summary>
        public static void ResetToDefault(string itemKey, string fieldKey) { PlayerPrefs.DeleteKey(itemKey + "_" + fieldKey); }
    }

    /// <summary>Readers of a field dictionary; on a missing or mistyped value they give the type's default and false.</summary>
    public static partial class GDEDictionaryExtensions
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool result)
        {
            object o = null;
            bool ok = dict != null && key != null && dict.TryGetValue(key, out o) && o is bool;
            result = ok && (bool)o;
            return ok;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int result)
        {
            object o = null;
            result = 0;
            if (dict == null || key == null || !dict.TryGetValue(key, out o)) return false;
            if (o is int i) result = i;
            else if (o is float f) result = (int)f;
            else return false;
            return true;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float result)
        {
            object o = null;
            result = 0f;
            if (dict == null || key == null || !dict.TryGetValue(key, out o)) return false;
            if (o is float f) result = f;
            else if (o is int i) result = i;
            else return false;
            return true;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string result)
        {
            object o = null;
            bool ok = dict != null && key != null && dict.TryGetValue(key, out o) && (o == null || o is string);
            result = ok ? (string)o : null;
            return ok;
        }

        public static bool TryGetStringList(this Dictionary<string, object> dict, string key, out List<string> result)
        {
            object o = null;
            result = new List<string>();
            if (dict == null || key == null || !dict.TryGetValue(key, out o) || !(o is List<object> list)) return false;
            foreach (object x in list) result.Add(x == null ? null : x.ToString());
            return true;
        }

        /// <summary>
        /// Resolves an item key in this dictionary (normally GDEDataManager.DataDictionary) to the shared loaded T.
        /// A string value is taken as an item key and resolved through DataDictionary.
        /// </summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T result) where T : IGDEData, new()
        {
            object o = null;
            result = null;
            if (dict == null || key == null || !dict.TryGetValue(key, out o)) return false;
            if (o is string refKey) return GDEDataManager.DataDictionary.TryGetCustom(refKey, out result);
            if (!(o is Dictionary<string, object> data)) return false;
            IGDEData cached;
            if (GDEDataManager.loaded.TryGetValue((typeof(T), key), out cached))
            {
                result = (T)cached;
                return true;
            }
            result = new T();
            GDEDataManager.loaded[(typeof(T), key)] = result;
            result.LoadFromDict(key, data);
            return true;
        }

        /// <summary>A list of item keys, each resolved through DataDictionary; keys with no item are left out.</summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> result) where T : IGDEData, new()
        {
            object o = null;
            result = new List<T>();
            if (dict == null || key == null || !dict.TryGetValue(key, out o) || !(o is List<object> list)) return false;
            foreach (object x in list)
            {
                T item;
                if (x is string k && GDEDataManager.DataDictionary.TryGetCustom(k, out item)) result.Add(item);
            }
            return true;
        }
    }
}
