using UnityEngine;
using UnityEngine.UI;

// Scene-building steps the UI tests share.
static class TestUi
{
    public static T Ui<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    // What the event system does for a tap: only an active, enabled, interactable button reacts.
    public static void Tap(Button b) { if (b.isActiveAndEnabled && b.interactable) b.onClick.Invoke(); }
}
