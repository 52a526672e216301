// Stand-in for Unity's UnityEngine.MonoBehaviour (not Unity's code): the script lifecycle
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy found by reflection, private and inherited
// methods too) and coroutines stepped by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Live, m_Started;

        /// <summary>Runs the routine now up to its first yield, then on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (m_Destroyed || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Lifecycle.s_Coroutines.Add(co);
            co.Advance();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // Only a parameterless method matches here. Unity's string form can also start a
                // method that takes one argument, through StartCoroutine(string, object), which
                // this stub does not have.
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                {
                    return StartCoroutine((IEnumerator)m.Invoke(this, null));
                }
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        /// <summary>
        /// Unity also offers StopCoroutine for a single routine, but this stub can only stop all of
        /// an owner's coroutines at once.
        /// </summary>
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Lifecycle.s_Coroutines) if (co.m_Owner == this) co.m_Done = true;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits the given seconds of simulated time (Time.time).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_Wait;
        double m_Until;
        int m_YieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        // Whatever it yielded is over; never in the frame it yielded.
        internal bool Ready
        {
            get
            {
                if (m_Done || EngineLoop.s_Frame <= m_YieldFrame) return false;
                if (m_Wait is WaitForSeconds) return EngineLoop.s_Time >= m_Until - 1e-5;
                if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
                if (m_Wait is WWW) return ((WWW)m_Wait).isDone;
                return true;
            }
        }

        // Ends normally: whatever waits on this coroutine goes on at once, as in Unity.
        void Finish()
        {
            m_Done = true;
            foreach (Coroutine co in Lifecycle.s_Coroutines.ToArray()) if (co.m_Wait == this && !co.m_Done) co.Advance();
        }

        // Runs until the next yield that waits, or to the end. A yielded IEnumerator runs nested.
        internal void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    m_Done = true;
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) Finish();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)y);
                    continue;
                }
                m_Wait = y;
                m_YieldFrame = EngineLoop.s_Frame;
                if (y is WaitForSeconds) m_Until = EngineLoop.s_Time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }
    }

    // Lifecycle bookkeeping shared by GameObject, Transform and EngineLoop.
    internal static class Lifecycle
    {
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // Brings every script of go and its children in line with their active/enabled state.
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) UpdateState(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Refresh(child.m_GameObject);
        }

        internal static void UpdateState(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            GameObject go = mb.m_GameObject;
            if (go.activeInHierarchy)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    s_Behaviours.Add(mb);
                    Call(mb, "Awake");
                    if (mb.m_Destroyed || !go.activeInHierarchy) return;
                }
                if (!mb.m_Live && mb.enabled)
                {
                    mb.m_Live = true;
                    Call(mb, "OnEnable");
                }
                else if (mb.m_Live && !mb.enabled)
                {
                    mb.m_Live = false;
                    Call(mb, "OnDisable");
                }
            }
            else
            {
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    Call(mb, "OnDisable");
                }
                mb.StopAllCoroutines();
            }
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (mb.m_Live)
            {
                mb.m_Live = false;
                Call(mb, "OnDisable");
            }
            mb.StopAllCoroutines();
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            mb.m_Destroyed = true;
        }

        // Start for every live script that has not started, then Update for the started ones.
        internal static void StartAndUpdate()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        any = true;
                        Call(mb, "Start");
                    }
                }
                if (!any) break;
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Live && mb.m_Started && !mb.m_Destroyed) Call(mb, "Update");
            }
        }

        internal static void StepCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray()) if (co.Ready) co.Advance();
            s_Coroutines.RemoveAll(co => co.m_Done);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
        }

        // Calls a parameterless lifecycle method, the most derived one; exceptions are logged.
        static void Call(MonoBehaviour mb, string name)
        {
            Type type = mb.GetType();
            Dictionary<string, MethodInfo> methods;
            if (!s_Methods.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                // Only these six names are ever called. A script's LateUpdate, FixedUpdate or
                // OnApplicationQuit never runs in this stub, unlike Unity, which calls them as
                // well.
                foreach (string n in new[] { "Awake", "OnEnable", "Start", "Update", "OnDisable", "OnDestroy" })
                {
                    MethodInfo m = null;
                    for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    {
                        m = t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                    if (m != null) methods[n] = m;
                }
                s_Methods[type] = methods;
            }
            MethodInfo method;
            if (!methods.TryGetValue(name, out method)) return;
            try
            {
                // The return value is dropped. A Start declared to return IEnumerator therefore
                // only creates its iterator here, and none of its body runs, whereas Unity runs
                // such a Start as a coroutine.
                method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }
    }
}
