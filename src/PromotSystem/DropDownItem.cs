using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PromotSystem
{
    /// <summary>
    /// A Dropdown over a list of strings (or an enum's names). When the user picks an entry,
    /// ValueChangeEvent is raised with this item; Init never raises it.
    /// </summary>
    public class DropDownItem : MonoBehaviour
    {
        [Serializable]
        public class DropDownItemEvent : UnityEvent<DropDownItem> { }

        public Dropdown dropdown;
        public List<string> itemList = new List<string>();
        public DropDownItemEvent ValueChangeEvent = new DropDownItemEvent();
        bool initing;

        /// <summary>
        /// The chosen entry, empty when there is none.
        /// </summary>
        public string Value
        {
            get
            {
                int index = GetDropdown().value;
                return index < itemList.Count ? itemList[index] : "";
            }
        }

        /// <summary>
        /// Lists the names of value's enum type and selects value.
        /// </summary>
        public void Init(Enum value)
        {
            Init(new List<string>(Enum.GetNames(value.GetType())), value.ToString());
        }

        public void Init(string value)
        {
            Init(itemList, value);
        }

        /// <summary>
        /// Shows list and selects value, adding it at the end when the list lacks it.
        /// </summary>
        public void Init(List<string> list, string value)
        {
            if (list != itemList)
                itemList = new List<string>(list);
            if (!itemList.Contains(value))
                itemList.Add(value);
            Dropdown target = GetDropdown();
            initing = true;
            target.ClearOptions();
            target.AddOptions(itemList);
            target.value = itemList.IndexOf(value);
            initing = false;
        }

        public T GetEnumValue<T>() where T : struct
        {
            return (T)Enum.Parse(typeof(T), Value);
        }

        /// <summary>
        /// Sets value and returns true when Value names a member of T.
        /// </summary>
        public bool TryGetEnumValue<T>(ref T value) where T : struct
        {
            T result;
            if (Enum.TryParse(Value, out result))
            {
                value = result;
                return true;
            }
            return false;
        }

        void Awake()
        {
            GetDropdown().onValueChanged.AddListener(OnDropdownValueChanged);
        }

        Dropdown GetDropdown()
        {
            if (dropdown == null)
                dropdown = GetComponent<Dropdown>();
            return dropdown;
        }

        void OnDropdownValueChanged(int index)
        {
            if (!initing)
                ValueChangeEvent.Invoke(this);
        }
    }
}
