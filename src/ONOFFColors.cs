/*
 * Drives UI graphics from one boolean state by recoloring some and enabling or disabling others.
 * The state comes from an assigned Button (enabled and interactable) or else a Toggle (isOn).
 * OnEnable applies it unconditionally. Update reapplies it only when it differs from preState,
 * which every SetItemsColor call records. With no control assigned, nowState returns preState, so
 * the automatic check does nothing and callers must call SetItemsColor themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ONOFFColors : MonoBehaviour
{
    [System.Serializable]
    public class GraphicsColor
    {
        /// <summary>
        /// 启用状态颜色
        /// </summary>
        public Color enableColor = Color.white;

        /// <summary>
        /// 禁用状态颜色
        /// </summary>
        public Color disableColor = Color.grey;

        /// <summary>
        /// 引用的ui元素列表
        /// </summary>
        public List<Graphic> items = new List<Graphic>();

        /// <summary>
        /// Picks one color for the whole group and paints every item with it.
        /// </summary>
        public void SetItemsColor(bool flag)
        {
            Color useColor = flag ? enableColor : disableColor;

            for (int i = 0; i < items.Count; i++)
            {
                items[i].color = useColor;
            }
        }
    }


    [System.Serializable]
    public class GraphicsToggle
    {
        /// <summary>
        /// 启用或禁用时状态相同的UI元素
        /// </summary>
        public List<Graphic> sameEnableItems = new List<Graphic>();

        /// <summary>
        /// 启用或禁用时状态相反的UI元素
        /// </summary>
        public List<Graphic> inverseEnableItems = new List<Graphic>();

        /// <summary>
        /// With flag true, the same list is enabled and the inverse list is disabled; with false,
        /// the reverse.
        /// </summary>
        public void SetItemsColor(bool flag)
        {
            ToggleEnable(sameEnableItems, flag);

            ToggleEnable(inverseEnableItems, !flag);
        }

        private void ToggleEnable(List<Graphic> list,bool flag)
        {
            if (list == null || list.Count == 0)
                return;
            
            for (int i = 0; i < list.Count; i++)
            {
                // Null entries are skipped, and enabled is written only when it would change.
                if (list[i] != null && list[i].enabled != flag)
                    list[i].enabled = flag;
            }
        }
    }
    

    /// <summary>
    /// 颜色配置列表
    /// </summary>
    public List<GraphicsColor> colorConfigs = new List<GraphicsColor>();
    /// <summary>
    /// toggle配置列表
    /// </summary>
    public List<GraphicsToggle> toggleConfigs = new List<GraphicsToggle>();

    /// <summary>
    /// 按钮类型
    /// </summary>
    public Button buttonItem;
    /// <summary>
    /// 切换类型
    /// </summary>
    public Toggle toggleItem;

    public bool autoCheckState
    {
        get
        {
            return buttonItem != null || toggleItem != null;
        }
    }

    public bool nowState
    {
        get
        {
            // When both controls are assigned, the Button wins and the Toggle is ignored.
            if (buttonItem != null)
            {
                return buttonItem.enabled && buttonItem.interactable;
            }
            if (toggleItem != null)
            {
                return toggleItem.isOn;
            }
            return preState;
        }
    }

    private bool preState;

    #region Mono

    /// <summary>
    /// Reset runs in the editor and fills both references from components on this object.
    /// </summary>
    private void Reset()
    {
        toggleItem = GetComponent<Toggle>();
        buttonItem = GetComponent<Button>();
    }

    private void OnEnable()
    {
        // Passing true forces the apply: preState starts false, so an off Toggle would otherwise
        // never be painted on first enable.
        CheckAutoFreshState(true);
    }

    void Start()
    {
    }

    private void Update()
    {
        CheckAutoFreshState();
    }
    #endregion
    [ContextMenu("CheckAutoFreshState")]
    public void CheckAutoFreshState()
    {
        CheckAutoFreshState(false);
    }

    public void CheckAutoFreshState(bool ignorePrestate)
    {
        if (autoCheckState)
        {
            if (ignorePrestate || preState != nowState)
                SetItemsColor(nowState);
        }
    }

    /// <summary>
    /// 通过状态翻转颜色
    /// </summary>
    /// <param name="flag"></param>
    public void SetItemsColor(bool flag)
    {
        // The state is stored before applying, so the next Update compares against it and does not
        // reapply.
        preState = flag;
        SetItemsColor(colorConfigs, flag);
        SetItemsColor(toggleConfigs, flag);
    }

    /// <summary>
    /// 通过状态翻转颜色
    /// </summary>
    /// <param name="colorConfigs"></param>
    /// <param name="flag"></param>
    public static void SetItemsColor(List<ONOFFColors> colorConfigs, bool flag)
    {
        // Applies the state to other ONOFFColors components, skipping null entries.
        for (int i = 0; i < colorConfigs.Count; i++)
        {
            if (colorConfigs[i] != null)
                colorConfigs[i].SetItemsColor(flag);
        }
    }
    /// <summary>
    /// 通过状态翻转颜色
    /// </summary>
    /// <param name="colorConfigs"></param>
    /// <param name="flag"></param>
    public static void SetItemsColor(List<GraphicsColor> colorConfigs, bool flag)
    {
        for (int i = 0; i < colorConfigs.Count; i++)
        {
            colorConfigs[i].SetItemsColor(flag);
        }
    }

    /// <summary>
    /// 通过状态开关引用元素
    /// </summary>
    /// <param name="colorConfigs"></param>
    /// <param name="flag"></param>
    public static void SetItemsColor(List<GraphicsToggle> colorConfigs, bool flag)
    {
        // Each GraphicsToggle enables or disables its own lists from the state.
        for (int i = 0; i < colorConfigs.Count; i++)
        {
            colorConfigs[i].SetItemsColor(flag);
        }
    }
}
