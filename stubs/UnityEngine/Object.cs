// Stand-in for Unity's UnityEngine.Object (not Unity's code): a name, "destroyed" objects that
// compare equal to null and are false in `if (obj)`, Instantiate (see Clone.cs), Destroy at the
// end of the frame, FindObjectOfType over the active scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
            set { Component c = this as Component; if (c != null && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value ?? ""; }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return ReferenceEquals(other, null) ? IsNull(this) : (!ReferenceEquals(o, null) && this == o);
        }

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, Vector3.zero, Transform.Identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, true, position, rotation);

        /// <summary>Destroys the object at the end of the current frame (or of the next frame when
        /// called between frames), as Unity does: until then it still compares unequal to null.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (!EngineLoop.s_PendingDestroy.Contains(obj)) EngineLoop.s_PendingDestroy.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in GameObject.s_Roots.ToArray())
            {
                T[] found = root.GetComponentsInChildren<T>(false);
                if (found.Length > 0) return found[0];
            }
            return null;
        }

        // Destroys now: the whole GameObject tree, or one component.
        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.DestroyTree();
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { Debug.LogError("Destroying the Transform of " + c.name + " is not permitted; destroy the GameObject instead."); return; }
                c.DestroyComponent();
                return;
            }
            obj.m_Destroyed = true;
        }
    }
}
