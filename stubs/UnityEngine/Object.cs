// Stand-in for the Unity engine's base Object: identity and null semantics, Instantiate (deep copy), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public partial class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string m_name = "";
        internal bool destroyed;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_name;
        internal virtual void SetName(string v) => m_name = v;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => id;

        // ---- Destroy ----
        static readonly List<(Object obj, double due)> pending = new List<(Object, double)>();

        public static void Destroy(Object obj, float t = 0f) { if (Alive(obj)) pending.Add((obj, Time.now + t)); }
        /// <summary>
        /// allowDestroyingAssets is ignored and any live Object is destroyed at once, whereas Unity
        /// refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g) g.transform.root.gameObject.keep = true;
        }

        internal static void ClearPending() => pending.Clear();

        // End of frame: destroys every object whose delay has run out (including ones queued meanwhile).
        internal static void ProcessPending()
        {
            for (bool again = true; again;)
            {
                again = false;
                for (int i = 0; i < pending.Count; i++)
                    if (pending[i].due <= Time.now + Time.Eps)
                    {
                        Object o = pending[i].obj; pending.RemoveAt(i); i--; again = true;
                        DestroyNow(o);
                    }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Alive(obj)) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) g.Deactivate();
                g.CallDestroy();
                g.transform.m_parent?.children.Remove(g.transform);
                g.MarkDead();
            }
            else if (obj is Transform) Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
            else if (obj is Component c)
            {
                GameObject.Disable(c);
                (c as MonoBehaviour)?.StopAllCoroutines();
                if (c.awoken) Msg.Call(c, "OnDestroy");
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- Find ----
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> res = new List<T>();
            foreach (GameObject g in GameObject.all.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T t) res.Add(t);
                foreach (Component c in g.components) if (c is T tc) res.Add(tc);
            }
            return res.ToArray();
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        // Copies a GameObject, or a component's GameObject, as a new root object in the scene.
        static Object Clone(Object orig, Vector3? pos, Quaternion? rot)
        {
            if (!Alive(orig)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only GameObjects and Components can be cloned in this stub: any other Object, such
            // as a PhysicsMaterial2D, fails this cast with an InvalidCastException, whereas
            // Unity's Instantiate copies such objects as well.
            GameObject src = orig as GameObject ?? ((Component)orig).gameObject;
            GameObject root;
            GameObject.building++;
            try
            {
                root = CloneTree(src, map);
                foreach (KeyValuePair<object, object> kv in map)
                    if (kv.Key is Component c && !(c is Transform))
                    {
                        Copier.CopyFields(c, kv.Value, map, 0);
                        if (c is Behaviour b) ((Behaviour)kv.Value).m_enabled = b.m_enabled;
                    }
                root.name = src.name + "(Clone)";
                root.transform.localPosition = pos ?? src.transform.position;
                root.transform.localRotation = rot ?? src.transform.rotation;
            }
            finally { GameObject.building--; }
            root.Register();
            if (root.activeInHierarchy) root.Activate();
            return map[orig] as Object;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            g.m_active = src.m_active;
            if (src.transform is RectTransform) g.AddComponent(typeof(RectTransform));
            g.transform.CopyLocal(src.transform);
            map[src] = g; map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Copier.Create(c.GetType());
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CloneTree(ch.gameObject, map);
                cg.transform.m_parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }
    }

    // Field copying for Instantiate, and the serializer's defaults for fresh components.
    // Engine stand-in types (this assembly) are copied whole; script types follow the serializer's rules:
    // public or [SerializeField] fields of serializable types; everything else keeps its fresh value.
    internal static class Copier
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly HashSet<Type> stop = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(ValueType) };
        static readonly Dictionary<Type, bool> refStructs = new Dictionary<Type, bool>();

        internal static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static IEnumerable<(FieldInfo f, bool eng)> Fields(Type type)
        {
            for (Type t = type; t != null && !stop.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return (f, t.Assembly == engine);
        }

        static bool Custom(Type t) => !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract && !t.IsPointer
            && (t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));

        static bool SerType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerType(t.GetElementType());
            // Nested collections such as List<List<int>> or int[][] count as serializable here and
            // are copied by Instantiate, although Unity's serializer does not serialize nested
            // collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerType(t.GetGenericArguments()[0]);
            return Custom(t);
        }

        static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerType(f.FieldType);

        internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var (f, eng) in Fields(from.GetType()))
            {
                Type ft = f.FieldType;
                if (typeof(Delegate).IsAssignableFrom(ft)) continue;
                if (typeof(UnityEventBase).IsAssignableFrom(ft))
                {
                    // UnityEvent fields are not copied. The clone keeps the event its constructor
                    // made, or gets a new empty one, so listeners set on the original are lost.
                    // Unity's Instantiate copies persistent listeners.
                    if (f.GetValue(to) == null && !ft.IsAbstract) f.SetValue(to, Create(ft));
                    continue;
                }
                if (!eng && !Serialized(f)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        static bool HasRefs(Type t)
        {
            if (refStructs.TryGetValue(t, out bool r)) return r;
            refStructs[t] = false;
            foreach (var (f, _) in Fields(t))
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasRefs(f.FieldType))) r = true;
            return refStructs[t] = r;
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 10) return v;
            if (v is UnityEventBase) return Create(t);
            if (v is Delegate) return null;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth + 1));
                return l;
            }
            if (v is IDictionary d)
            {
                IDictionary nd = (IDictionary)Create(t);
                foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, map, depth + 1);
                return nd;
            }
            if (t.IsValueType ? !HasRefs(t) : !Custom(t)) return v;
            object c = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : Create(t);
            CopyFields(v, c, map, depth + 1);
            return c;
        }

        // What the serializer gives a new component: serializable fields of script types are never null.
        internal static void InitFields(object obj, int depth = 0)
        {
            foreach (var (f, eng) in Fields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (eng || !Serialized(f) || typeof(Object).IsAssignableFrom(t) || f.GetValue(obj) != null) continue;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (!t.IsValueType && depth < 3)
                    try { v = Create(t); InitFields(v, depth + 1); }
                    catch (TargetInvocationException) { v = null; }
                if (v != null) f.SetValue(obj, v);
            }
        }
    }
}
