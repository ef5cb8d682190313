// Stand-in for the Unity engine's Component and Behaviour, and the by-name message dispatch they share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enabledCalled;

        public GameObject gameObject => go;
        public Transform transform => go?.m_transform;
        public string tag { get => go.tag; set => go.tag = value; }
        internal override string GetName() => go?.name;
        internal override void SetName(string v) => go.name = v;
        internal virtual bool IsEnabled => true;
        // Running: live, on an active object, enabled.
        internal bool Live => !destroyed && go != null && go.activeInHierarchy && IsEnabled;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
    }

    public partial class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal override bool IsEnabled => m_enabled;
        public bool isActiveAndEnabled => m_enabled && go != null && go.activeInHierarchy;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (go == null || !go.activeInHierarchy || !awoken || destroyed) return;
                if (value && !enabledCalled) { enabledCalled = true; Msg.Call(this, "OnEnable"); }
                else if (!value) GameObject.Disable(this);
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    // Message methods (Awake, Update, OnTriggerEnter2D, ...) found by name, private ones included, cached per type.
    internal static class Msg
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (cache.TryGetValue((type, name, withArg), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(Component) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if ((n == 0 || (withArg && n == 1)) && (m == null || n > m.GetParameters().Length)) m = mi;
                }
            return cache[(type, name, withArg)] = m;
        }

        // Calls the method if the component has it; an IEnumerator result runs as a coroutine.
        internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Find(c.GetType(), name, withArg);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception ex) { Debug.LogException(ex is TargetInvocationException t && t.InnerException != null ? t.InnerException : ex); }
            return true;
        }
    }
}
