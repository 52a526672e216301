// Stand-in for Unity's UnityEngine.GameObject and Component (not Unity's code): components,
// active flags, layer, Find, SendMessage. Scene roots are kept here; objects under a registered
// prefab (Resources.RegisterPrefab) are assets and never active in the hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();

        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;   // on a prefab root (and on a clone root while it is being built)

        /// <summary>
        /// This stub keeps any int as the layer, unlike Unity, which accepts only layers 0 to 31
        /// and reports an error for other values.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name) : this(name, typeof(Transform), true)
        {
        }

        internal GameObject(string name, Type transformType, bool inScene)
        {
            this.name = name;
            m_Transform = (Transform)AddRaw(transformType);
            if (inScene) s_Roots.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_IsAsset) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Lifecycle.Refresh(this);
        }

        // Creates a component without any lifecycle call.
        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(m_Transform)) return m_Transform;
                return m_Transform.ReplaceWith(componentType);
            }
            // UI components live on a RectTransform (Unity's RequireComponent on them).
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(componentType) && !(m_Transform is RectTransform))
            {
                m_Transform.ReplaceWith(typeof(RectTransform));
            }
            Component c = AddRaw(componentType);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Lifecycle.UpdateState(mb);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Collect(child.m_GameObject, includeInactive, list);
        }

        /// <summary>Finds an active scene object by name (or by a path of names).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in s_Roots.ToArray())
            {
                GameObject found = parts.Length == 2 ? FindPath(root, parts) : FindNamed(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindPath(GameObject root, string[] parts)
        {
            if (root.name != parts[0]) return null;
            Transform t = root.m_Transform.Find(parts[1]);
            return t != null && t.m_GameObject.activeInHierarchy ? t.m_GameObject : null;
        }

        static GameObject FindNamed(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                GameObject found = FindNamed(child.m_GameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Calls the method named methodName (any visibility, with the argument or without
        /// parameters) on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = FindMessageMethod(t, methodName, value);
                    if (m == null) continue;
                    received = true;
                    try
                    {
                        m.Invoke(c, Arguments(m, value));
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException.ToString());
                    }
                    break;
                }
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static MethodInfo FindMessageMethod(Type t, string name, object value)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && Arguments(m, value) != Mismatch) return m;
            }
            return null;
        }

        static readonly object[] Mismatch = new object[0];

        // The call's arguments: none, the value, or the value in a params array.
        static object[] Arguments(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            if (ps.Length != 1) return Mismatch;
            Type p = ps[0].ParameterType;
            if (value == null ? !p.IsValueType : p.IsInstanceOfType(value)) return new[] { value };
            if (p.IsArray && ps[0].IsDefined(typeof(ParamArrayAttribute), false) && p.GetElementType().IsInstanceOfType(value))
            {
                Array a = Array.CreateInstance(p.GetElementType(), 1);
                a.SetValue(value, 0);
                return new object[] { a };
            }
            return Mismatch;
        }

        // Destroys this object, its children and its components now.
        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.DestroyTree();
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Lifecycle.Destroyed(mb);
                c.m_Destroyed = true;
            }
            m_Transform.Detach();
            s_Roots.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal void DestroyComponent()
        {
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null) Lifecycle.Destroyed(mb);
            m_GameObject.m_Components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !m_Destroyed) Lifecycle.UpdateState(mb);
            }
        }
    }
}
