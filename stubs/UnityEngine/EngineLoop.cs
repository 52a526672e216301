// Stand-in only, not Unity API: the frame loop that the Unity player would run. The host and the
// tests call Step; Time is the simulated clock it advances.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static int s_Frame;
        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();

        sealed class Scheduled
        {
            internal double Due;
            internal int Frame;
            internal Action Action;
        }

        static readonly List<Scheduled> s_Scheduled = new List<Scheduled>();

        /// <summary>Raised once per frame after Updates, coroutines and scheduled actions.</summary>
        public static event Action FrameUpdate;

        /// <summary>Runs one frame: advances Time.time by deltaTime, runs pending Start calls,
        /// Update on live scripts, due coroutines and scheduled actions, raises FrameUpdate, then
        /// carries out the frame's Destroy calls.</summary>
        public static void Step(float deltaTime)
        {
            DestroyPending();
            s_Frame++;
            s_DeltaTime = deltaTime;
            s_Time += deltaTime;
            Lifecycle.StartAndUpdate();
            Lifecycle.StepCoroutines();
            foreach (Scheduled s in s_Scheduled.ToArray())
            {
                if (s.Frame >= s_Frame || s_Time < s.Due - 1e-5) continue;
                s_Scheduled.Remove(s);
                try
                {
                    s.Action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
            Action frame = FrameUpdate;
            if (frame != null)
            {
                foreach (Action a in frame.GetInvocationList())
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                }
            }
            DestroyPending();
        }

        /// <summary>Runs action in a later frame once delay seconds of simulated time have passed
        /// (0: the next frame); never synchronously.</summary>
        public static void Schedule(float delay, Action action)
        {
            s_Scheduled.Add(new Scheduled { Due = s_Time + delay, Frame = s_Frame, Action = action });
        }

        /// <summary>A fresh scene: destroys every scene object, clears scheduled actions and the
        /// audio record, sets Time back to 0. FrameUpdate subscribers and registered prefabs stay.</summary>
        public static void Reset()
        {
            foreach (GameObject root in GameObject.s_Roots.ToArray()) root.DestroyTree();
            GameObject.s_Roots.Clear();
            Lifecycle.s_Behaviours.Clear();
            Lifecycle.s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Scheduled.Clear();
            AudioSource.Played.Clear();
            s_Frame = 0;
            s_Time = 0;
            s_DeltaTime = 0;
        }

        static void DestroyPending()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch) Object.DestroyNow(o);
            }
        }
    }

    public class Time
    {
        /// <summary>Seconds the current frame advanced the clock.</summary>
        public static float deltaTime
        {
            get { return EngineLoop.s_DeltaTime; }
        }
    }
}
