// Stand-in for the localization plugin (Localize components and term translations read from a CSV in Resources).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>Translations from Resources/I2Languages (CSV: header "Key,English", then "term,translation" rows).</summary>
    public static partial class LocalizationManager
    {
        static Dictionary<string, string> translations;

        static LocalizationManager() { Host.OnReset += () => translations = null; }

        static void Load()
        {
            translations = new Dictionary<string, string>();
            TextAsset csv = Resources.Load<TextAsset>("I2Languages");
            if (csv == null) return;
            string[] lines = csv.text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                int comma = line.IndexOf(',');
                if (comma <= 0) continue;
                string value = line.Substring(comma + 1);
                if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                    value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                translations[line.Substring(0, comma)] = value;
            }
        }

        /// <summary>What a term shows: its translation, or the term itself when it has none.</summary>
        internal static string Show(string term)
        {
            if (translations == null) Load();
            string s;
            return translations.TryGetValue(term, out s) ? s : term;
        }
    }

    /// <summary>Sets the Text on its own object to the translation of its term.</summary>
    public partial class Localize : MonoBehaviour
    {
        public string mTerm;

        public void SetTerm(string term)
        {
            mTerm = term;
            OnLocalize();
        }

        void OnEnable() { OnLocalize(); }

        public void OnLocalize()
        {
            Text text = GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(mTerm)) text.text = LocalizationManager.Show(mTerm);
        }

        /// <summary>Gives the Text's object a Localize when loc is null, then sets its term.</summary>
        public static void SetText(ref Localize loc, Text text, string term)
        {
            if (loc == null)
            {
                loc = text.GetComponent<Localize>();
                if (loc == null) loc = text.gameObject.AddComponent<Localize>();
            }
            loc.SetTerm(term);
        }
    }

    /// <summary>Sets a Text to the translation of its term used as a format string ("{0}" with no term) with the given arguments.</summary>
    public partial class InfoParamsLocalize : MonoBehaviour
    {
        public string mTerm;
        public Component target;
        string[] parameters;

        public static void SetParamsInfo<T>(ref InfoParamsLocalize loc, T target, params string[] args) where T : Component
        {
            if (loc == null)
            {
                loc = target.GetComponent<InfoParamsLocalize>();
                if (loc == null) loc = target.gameObject.AddComponent<InfoParamsLocalize>();
            }
            loc.target = target;
            loc.parameters = args;
            loc.OnLocalize();
        }

        void OnEnable() { OnLocalize(); }

        public void OnLocalize()
        {
            Text text = target as Text;
            if (text == null || parameters == null) return;
            string format = string.IsNullOrEmpty(mTerm) ? "{0}" : LocalizationManager.Show(mTerm);
            text.text = string.Format(format, (object[])parameters);
        }
    }

    /// <summary>Editor marker: the string field holds a term.</summary>
    public partial class TermsPopupAttribute : PropertyAttribute
    {
    }
}
