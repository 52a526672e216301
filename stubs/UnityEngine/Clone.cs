// Stand-in for Unity's Object.Instantiate (not Unity's code): clones a whole GameObject tree,
// copies the serialized fields of every component (public or [SerializeField]: primitives, strings,
// enums, structs, Object references, arrays and Lists of those, [Serializable] classes) and points
// references to objects inside the tree at their clones. Other fields keep their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).m_GameObject;
            // Unity's Instantiate also clones other Object types such as ScriptableObjects. This
            // stub throws for anything that is neither a GameObject nor a Component.
            if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name + " is not supported by the stand-in.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            root.m_IsAsset = true;   // no lifecycle while fields are copied
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map, 0);
            }
            root.m_IsAsset = false;
            if (parent != null)
            {
                root.m_Transform.m_Parent = parent;
                parent.m_Children.Add(root.m_Transform);
            }
            else
            {
                GameObject.s_Roots.Add(root);
            }
            if (!placed && parent == null)
            {
                position = src.m_Transform.position;   // a root clone lies where the original does
                rotation = src.m_Transform.rotation;
                placed = true;
            }
            if (placed)
            {
                root.m_Transform.position = position;
                root.m_Transform.rotation = rotation;
            }
            Lifecycle.Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.m_Transform.GetType(), false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_Transform.CopyFrom(src.m_Transform);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                map[c] = go.AddRaw(c.GetType());
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject g = CloneTree(child.m_GameObject, map);
                g.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(g.m_Transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!(f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    object v = Copy(f.GetValue(src), f.FieldType, map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
            Type e = Element(t);
            if (e != null) return Element(e) == null && Serializable(e);
            return SerializableClass(t);
        }

        static bool SerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        // The element type of an array or List<T>, else null.
        static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object clone;
                return map.TryGetValue(o, out clone) ? clone : o;
            }
            if (value is string || type.IsValueType) return value;
            Type e = Element(type);
            if (e != null)
            {
                var items = (IList)value;
                IList list = type.IsArray ? (IList)Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Copy(items[i], e, map, depth);
                    if (item == Skip) item = null;
                    if (type.IsArray) list[i] = item; else list.Add(item);
                }
                return list;
            }
            Type actual = value.GetType();
            if (depth >= 10 || !SerializableClass(actual)) return Skip;
            object copy = actual.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(actual, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(actual);
            CopyFields(value, copy, actual, map, depth + 1);
            return copy;
        }
    }
}
