// Stand-in for the Unity engine's Transform and RectTransform (hierarchy, local/world values, UI rect fields).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        internal Vector3 lp = Vector3.zero, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent == null ? lp : m_parent.TransformPoint(lp);
            set => lp = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent == null ? lr : m_parent.rotation * lr;
            set => lr = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the parents' scales component by component and ignores their rotations; Unity
        /// takes lossyScale from the world matrix, so the two differ under a rotated parent with
        /// non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => m_parent == null ? ls : Vector3.Scale(m_parent.lossyScale, ls);
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = lp + lr * Vector3.Scale(ls, p);
            return m_parent == null ? w : m_parent.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        // ---- hierarchy ----
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make " + name + " a child of its own descendant."); return; }
            bool was = go.activeInHierarchy;
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            Vector3? ap = (this as RectTransform)?.anchoredPosition3D;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                ls = p == null ? wsc : new Vector3(Div(wsc.x, p.lossyScale.x), Div(wsc.y, p.lossyScale.y), Div(wsc.z, p.lossyScale.z));
            }
            else if (ap != null) ((RectTransform)this).anchoredPosition3D = ap.Value;
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) go.Activate(); else go.Deactivate(); }
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent) if (t == p) return true;
            return false;
        }

        List<Transform> Siblings()
        {
            if (m_parent != null) return m_parent.children;
            List<Transform> l = new List<Transform>();
            foreach (GameObject g in GameObject.all) if (g.m_transform.m_parent == null) l.Add(g.m_transform);
            return l;
        }
        public int GetSiblingIndex() => Siblings().IndexOf(this);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings();
            s.Remove(this);
            index = index < 0 ? 0 : index > s.Count ? s.Count : index;
            if (m_parent != null) { s.Insert(index, this); return; }
            // Roots: order them in the scene list.
            GameObject.all.Remove(go);
            GameObject.all.Insert(index < s.Count ? GameObject.all.IndexOf(s[index].go) : GameObject.all.Count, go);
        }

        internal virtual void CopyLocal(Transform t) { lp = t.lp; lr = t.lr; ls = t.ls; }
    }

    public partial class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        internal Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f), sd = new Vector2(100f, 100f);

        // The pivot's local position is the anchor reference point in the parent's rect plus anchoredPosition.
        Vector2 AnchorRef()
        {
            if (!(m_parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            return new Vector2(r.x + r.width * (aMin.x + (aMax.x - aMin.x) * piv.x), r.y + r.height * (aMin.y + (aMax.y - aMin.y) * piv.y));
        }

        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorRef(); return new Vector2(lp.x - a.x, lp.y - a.y); }
            set { Vector2 a = AnchorRef(); lp.x = value.x + a.x; lp.y = value.y + a.y; }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, lp.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); lp.z = value.z; }
        }
        public Vector2 anchorMin { get => aMin; set => Keep(() => aMin = value, false); }
        public Vector2 anchorMax { get => aMax; set => Keep(() => aMax = value, false); }
        public Vector2 pivot { get => piv; set => Keep(() => piv = value, true); }
        public Vector2 sizeDelta { get => sd; set => Keep(() => sd = value, true); }
        // No layout pass: the rect's size is sizeDelta, placed around the pivot.
        public Rect rect => new Rect(-piv.x * sd.x, -piv.y * sd.y, sd.x, sd.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = sd;
            if (axis == Axis.Horizontal) s.x = size; else s.y = size;
            sizeDelta = s;
        }

        // Changing these keeps this rect's anchoredPosition (and, when the rect itself changes, its children's).
        void Keep(System.Action change, bool children)
        {
            Vector2 ap = anchoredPosition;
            List<(RectTransform, Vector2)> kids = new List<(RectTransform, Vector2)>();
            if (children) foreach (Transform c in this.children) if (c is RectTransform r) kids.Add((r, r.anchoredPosition));
            change();
            anchoredPosition = ap;
            foreach (var (r, a) in kids) r.anchoredPosition = a;
        }

        internal override void CopyLocal(Transform t)
        {
            base.CopyLocal(t);
            if (t is RectTransform r) { aMin = r.aMin; aMax = r.aMax; piv = r.piv; sd = r.sd; }
        }
    }
}
