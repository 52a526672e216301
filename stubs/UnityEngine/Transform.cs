// Stand-in for Unity's UnityEngine.Transform and RectTransform (not Unity's code): the hierarchy
// (parent, children in sibling order, Find by path), local and world position/rotation/scale, and
// for RectTransform anchors, pivot, anchoredPosition, sizeDelta, offsets and rect.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Transform also has members such as Translate, Rotate, TransformPoint, forward and
    /// SetSiblingIndex, and this stub has none of them.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal static readonly Quaternion Identity = new Quaternion(0, 0, 0, 1);

        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Identity;
        internal Vector3 m_LocalScale = new Vector3(1, 1, 1);

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        /// <summary>
        /// The enumerator walks a copy of the children taken when it starts, so reparenting
        /// children inside a foreach still visits each one once. Unity's enumerator indexes the
        /// live child list, so the same loop skips children there.
        /// </summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>Moves this object under parent (last sibling), or to the scene root for null;
        /// with worldPositionStays its world position, rotation and scale are kept.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant.");
                    return;
                }
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Detach();
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else if (!m_GameObject.m_IsAsset) GameObject.s_Roots.Add(m_GameObject);
            if (worldPositionStays)
            {
                rotation = rot;
                Vector3 ps = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                position = pos;
            }
            Lifecycle.Refresh(m_GameObject);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        // Leaves the parent's children (or the scene roots).
        internal void Detach()
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else GameObject.s_Roots.Remove(m_GameObject);
            m_Parent = null;
        }

        /// <summary>Finds a child by name, or a descendant by a path of names ("a/b/c"), inactive
        /// ones too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_Children)
                {
                    if (c.name == part) { next = c; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>Moves every child to the scene root.</summary>
        public void DetachChildren()
        {
            foreach (Transform c in m_Children.ToArray()) c.SetParent(null);
        }

        public void SetAsLastSibling()
        {
            // Both sibling methods leave a root object where it is in this stub, whereas Unity
            // reorders root objects within the scene as well.
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }

        internal virtual Vector3 GetLocalPosition() => m_LocalPosition;
        internal virtual void SetLocalPosition(Vector3 value) => m_LocalPosition = value;

        public Vector3 localPosition { get => GetLocalPosition(); set => SetLocalPosition(value); }

        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = Normalize(value); }

        public Vector3 localEulerAngles { get => ToEuler(m_LocalRotation); set => m_LocalRotation = FromEuler(value); }

        /// <summary>
        /// Unity exposes lossyScale as a public read-only property; here it is internal, so game
        /// scripts cannot read it.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                }
                return s;
            }
        }

        public Vector3 position
        {
            get
            {
                Vector3 p = localPosition;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    Vector3 s = t.m_LocalScale, o = t.localPosition;
                    Vector3 r = Rotate(t.m_LocalRotation, new Vector3(p.x * s.x, p.y * s.y, p.z * s.z));
                    p = new Vector3(r.x + o.x, r.y + o.y, r.z + o.z);
                }
                return p;
            }
            set
            {
                if (m_Parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 o = m_Parent.position, s = m_Parent.lossyScale;
                Vector3 r = Rotate(Inverse(m_Parent.rotation), new Vector3(value.x - o.x, value.y - o.y, value.z - o.z));
                localPosition = new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion q = m_LocalRotation;
                for (Transform t = m_Parent; t != null; t = t.m_Parent) q = Mul(t.m_LocalRotation, q);
                return q;
            }
            set
            {
                m_LocalRotation = m_Parent == null ? Normalize(value) : Normalize(Mul(Inverse(m_Parent.rotation), value));
            }
        }

        public Vector3 eulerAngles { get => ToEuler(rotation); set => rotation = FromEuler(value); }

        // Turns this Transform into one of type (RectTransform), keeping hierarchy and values.
        internal Transform ReplaceWith(Type type)
        {
            Transform n = (Transform)Activator.CreateInstance(type, true);
            n.m_GameObject = m_GameObject;
            n.m_Parent = m_Parent;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = n;
            n.m_Children.AddRange(m_Children);
            foreach (Transform c in m_Children) c.m_Parent = n;
            n.m_LocalRotation = m_LocalRotation;
            n.m_LocalScale = m_LocalScale;
            n.SetLocalPosition(GetLocalPosition());
            m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = n;
            m_GameObject.m_Transform = n;
            m_Children.Clear();
            m_Destroyed = true;
            return n;
        }

        internal virtual void CopyFrom(Transform src)
        {
            m_LocalPosition = src.m_LocalPosition;
            m_LocalRotation = src.m_LocalRotation;
            m_LocalScale = src.m_LocalScale;
        }

        // Quaternion arithmetic (Unity's conventions: Euler applies z, then x, then y).
        static Quaternion Mul(Quaternion a, Quaternion b) => new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return n == 0 ? Identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        static Quaternion Normalize(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n < 1e-6f ? Identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            Quaternion r = Mul(Mul(q, new Quaternion(v.x, v.y, v.z, 0)), Inverse(q));
            return new Vector3(r.x, r.y, r.z);
        }

        static Quaternion FromEuler(Vector3 e)
        {
            double d = Math.PI / 360.0;
            Quaternion qx = new Quaternion((float)Math.Sin(e.x * d), 0, 0, (float)Math.Cos(e.x * d));
            Quaternion qy = new Quaternion(0, (float)Math.Sin(e.y * d), 0, (float)Math.Cos(e.y * d));
            Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(e.z * d), (float)Math.Cos(e.z * d));
            return Mul(Mul(qy, qx), qz);
        }

        static Vector3 ToEuler(Quaternion q)
        {
            q = Normalize(q);
            double sx = Math.Max(-1.0, Math.Min(1.0, 2.0 * (q.w * q.x - q.y * q.z)));
            double x = Math.Asin(sx);
            double y = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
            double z = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
            return new Vector3(Deg(x), Deg(y), Deg(z));
        }

        static float Deg(double rad)
        {
            double d = rad * 180.0 / Math.PI % 360.0;
            if (d < 0) d += 360.0;
            if (d >= 359.9999) d = 0;
            return (float)d;
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition;
        Vector2 m_SizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The pivot has no public accessor in this stub, so it stays at the centre unless CopyFrom
        /// brings another value. Unity exposes pivot for reading and writing.
        /// </summary>
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        float m_Z;

        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }

        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }

        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

        /// <summary>The lower left corner relative to the anchors.</summary>
        public Vector2 offsetMin
        {
            get { return new Vector2(m_AnchoredPosition.x - m_SizeDelta.x * m_Pivot.x, m_AnchoredPosition.y - m_SizeDelta.y * m_Pivot.y); }
            set
            {
                Vector2 cur = offsetMin;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x - dx, m_SizeDelta.y - dy);
                m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + dx * (1 - m_Pivot.x), m_AnchoredPosition.y + dy * (1 - m_Pivot.y));
            }
        }

        /// <summary>The upper right corner relative to the anchors.</summary>
        public Vector2 offsetMax
        {
            get { return new Vector2(m_AnchoredPosition.x + m_SizeDelta.x * (1 - m_Pivot.x), m_AnchoredPosition.y + m_SizeDelta.y * (1 - m_Pivot.y)); }
            set
            {
                Vector2 cur = offsetMax;
                float dx = value.x - cur.x, dy = value.y - cur.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
                m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + dx * m_Pivot.x, m_AnchoredPosition.y + dy * m_Pivot.y);
            }
        }

        /// <summary>The rectangle in local space: the parent's rect spanned by the anchors plus
        /// sizeDelta, placed around the pivot.</summary>
        public Rect rect
        {
            get
            {
                Rect p = ParentRect();
                float w = p.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
                float h = p.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }

        Rect ParentRect()
        {
            RectTransform p = m_Parent as RectTransform;
            return p != null ? p.rect : new Rect(0, 0, 0, 0);
        }

        // The anchor reference point in the parent's space; localPosition = it + anchoredPosition.
        Vector2 AnchorReference()
        {
            Rect p = ParentRect();
            return new Vector2(
                p.x + p.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                p.y + p.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 r = AnchorReference();
            return new Vector3(r.x + m_AnchoredPosition.x, r.y + m_AnchoredPosition.y, m_Z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            Vector2 r = AnchorReference();
            m_AnchoredPosition = new Vector2(value.x - r.x, value.y - r.y);
            m_Z = value.z;
        }

        internal override void CopyFrom(Transform src)
        {
            base.CopyFrom(src);
            RectTransform s = src as RectTransform;
            if (s == null) return;
            m_AnchorMin = s.m_AnchorMin;
            m_AnchorMax = s.m_AnchorMax;
            m_AnchoredPosition = s.m_AnchoredPosition;
            m_SizeDelta = s.m_SizeDelta;
            m_Pivot = s.m_Pivot;
            m_Z = s.m_Z;
        }
    }
}
