// Stand-in for the Unity engine's GameObject: scene graph membership, activation, components, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        // Every live GameObject in the scene, inactive ones included (prefab assets are not in it).
        internal static List<GameObject> all = new List<GameObject>();
        // While > 0, new GameObjects stay out of the scene (prefab assets, clones under construction).
        internal static int building;

        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true, inScene, keep;

        /// <summary>
        /// Any int is kept here; Unity rejects a layer outside 0 to 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is kept here, unlike Unity, which throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            if (building == 0) Register();
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_active;
        public bool activeInHierarchy => inScene && !destroyed && ActiveInTree;
        internal bool ActiveInTree => m_active && (m_transform.m_parent == null || m_transform.m_parent.go.ActiveInTree);

        internal void Register()
        {
            if (!inScene) { inScene = true; all.Add(this); }
            foreach (Transform c in m_transform.children) c.go.Register();
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t) { m_transform = t; components.Insert(0, t); }
            else components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            bool now = activeInHierarchy;
            if (was != now) { if (now) Activate(); else Deactivate(); }
        }

        // ---- lifecycle ----
        internal void Awaken(Component c)
        {
            if (!c.awoken) { c.awoken = true; Msg.Call(c, "Awake"); }
            if (!c.destroyed && !c.enabledCalled && c.IsEnabled && activeInHierarchy) { c.enabledCalled = true; Msg.Call(c, "OnEnable"); }
        }

        internal static void Disable(Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Msg.Call(c, "OnDisable"); }
        }

        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (!c.destroyed) Awaken(c);
            }
            foreach (Transform ch in m_transform.children.ToArray())
                if (activeInHierarchy && ch.go.activeInHierarchy) ch.go.Activate();
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                Disable(c);
                (c as MonoBehaviour)?.StopAllCoroutines();
            }
            foreach (Transform ch in m_transform.children.ToArray()) ch.go.Deactivate();
        }

        internal void CallDestroy()
        {
            foreach (Component c in components.ToArray()) if (c.awoken && !c.destroyed) Msg.Call(c, "OnDestroy");
            foreach (Transform ch in m_transform.children.ToArray()) ch.go.CallDestroy();
        }

        // Marks this object, its components and its children destroyed, without messages.
        internal void MarkDead()
        {
            foreach (Transform ch in m_transform.children.ToArray()) ch.go.MarkDead();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            if (inScene) { all.Remove(this); inScene = false; }
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform)) SwapToRect();
                return m_transform;
            }
            Component c = (Component)Copier.Create(type);
            Copier.InitFields(c);
            Attach(c);
            if (activeInHierarchy) Awaken(c);
            return c;
        }

        void SwapToRect()
        {
            Transform old = m_transform;
            RectTransform rt = new RectTransform();
            rt.CopyLocal(old);
            rt.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.children[old.m_parent.children.IndexOf(old)] = rt;
            foreach (Transform ch in old.children) { ch.m_parent = rt; rt.children.Add(ch); }
            components.Remove(old);
            Attach(rt);
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (Named(c.GetType(), type)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> l = new List<T>();
            foreach (Component c in components) if (c is T t) l.Add(t);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (Component c in Collect(c => c is T, includeInactive)) return (T)(object)c;
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect(c => c is T, includeInactive).ConvertAll(c => (T)(object)c).ToArray();

        internal static bool Named(Type t, string n)
        {
            for (; t != null; t = t.BaseType) if (t.Name == n || t.FullName == n) return true;
            return false;
        }

        List<Component> Collect(Predicate<Component> match, bool includeInactive, List<Component> into = null)
        {
            into = into ?? new List<Component>();
            if (!includeInactive && !ActiveInTree) return into;
            foreach (Component c in components) if (match(c)) into.Add(c);
            foreach (Transform ch in m_transform.children) ch.go.Collect(match, includeInactive, into);
            return into;
        }

        // ---- messages ----
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (Component c in components.ToArray())
                if (!c.destroyed && Msg.Call(c, methodName, value, true)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject g in all.ToArray())
                    if (g.m_transform.m_parent == null && g.name == p[0] && g.activeInHierarchy)
                    {
                        Transform t = p.Length > 1 ? g.m_transform.Find(p[1]) : g.m_transform;
                        if (t != null && t.go.activeInHierarchy) return t.go;
                    }
                return null;
            }
            foreach (GameObject g in all.ToArray()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
