// Replacement for DOTween's tween types (not DOTween's code): Tween, Tweener and Sequence, advanced
// by TweenManager on the engine's frames. Start values are taken when a tween first runs (after its
// delay); the last frame sets the exact end value.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Easing curves that the game names, plus OutQuad, the default when none is set.</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
    }

    public enum RotateMode
    {
        /// <summary>To the end angles by the shortest way.</summary>
        Fast,
        /// <summary>From the current angles to the end angles as written, so -360 makes a full turn.</summary>
        FastBeyond360,
        /// <summary>Adds the end value as a rotation about the object's own axes.</summary>
        LocalAxisAdd,
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;            // -1: forever
        internal bool autoKill = true;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onKill;
        internal bool active = true;       // false once killed
        internal bool completed;
        internal bool nested;              // owned by a Sequence, not updated by the manager
        double elapsed;

        /// <summary>Length of one loop, in seconds.</summary>
        internal abstract double Duration { get; }

        /// <summary>Shows the tween at time t (0..Duration) of a loop.</summary>
        internal abstract void Goto(double t);

        internal virtual bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return target != null && o == null;
        }

        /// <summary>Delay plus all loops (one loop when it loops forever).</summary>
        internal double FullDuration { get { return delay + Duration * Math.Max(loops, 1); } }

        const double Epsilon = 1e-6; // float steps summing to the duration count as reaching it

        /// <summary>Moves the tween on by dt seconds; it stops being active when it is over.</summary>
        internal void Update(double dt)
        {
            if (!active || completed) return; // completed: kept at its end (SetAutoKill(false))
            if (TargetGone())
            {
                active = false; // dropped silently
                return;
            }
            elapsed += dt;
            if (elapsed < delay) return;
            double t = elapsed - delay, d = Duration;
            if (loops >= 0 && t + Epsilon >= d * Math.Max(loops, 1))
            {
                Goto(d);
                completed = true;
                if (autoKill) Kill(false);
                return;
            }
            Goto(d <= 0 ? d : t % d);
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !completed && !TargetGone())
            {
                Goto(Duration);
                completed = true;
            }
            active = false;
            if (onKill != null) onKill();
        }
    }

    /// <summary>A tween of one value from its value at start-up to an end value.</summary>
    public class Tweener : Tween
    {
        readonly float duration;
        readonly Func<Action<float>> startUp; // reads the start value, returns the setter for an eased 0..1
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> startUp)
        {
            this.target = target;
            this.duration = duration;
            this.startUp = startUp;
        }

        internal override double Duration { get { return duration; } }

        internal override void Goto(double t)
        {
            if (apply == null) apply = startUp();
            float x = duration <= 0 || t >= duration ? 1f : (float)(t / duration);
            apply(Evaluate(ease, x));
        }

        static float Evaluate(Ease ease, float x)
        {
            if (x >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = x - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                default: return 1f - (1f - x) * (1f - x); // OutQuad
            }
        }
    }

    /// <summary>Tweens and callbacks on one timeline. The sequence's own ease is not applied (the
    /// timeline runs linearly); the tweens inside keep theirs.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public double at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();
        double length;

        internal Sequence() { }

        internal override double Duration { get { return length; } }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            items.Add(new Item { at = length, tween = t });
            length += t.FullDuration;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (Item i in items) i.at += interval;
            length += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = length, callback = callback });
            return this;
        }

        internal override bool TargetGone()
        {
            foreach (Item i in items)
                if (i.tween != null && i.tween.TargetGone()) return true;
            return false;
        }

        internal override void Goto(double t)
        {
            foreach (Item i in items)
            {
                if (i.done || t < i.at) continue;
                if (i.callback != null)
                {
                    i.done = true;
                    i.callback();
                    continue;
                }
                double local = t - i.at - i.tween.delay;
                if (local < 0) continue;
                double d = i.tween.Duration;
                if (local >= d || t >= length)
                {
                    i.done = true;
                    i.tween.Goto(d);
                }
                else i.tween.Goto(d <= 0 ? d : local);
            }
        }
    }

    /// <summary>Keeps the running tweens and advances them once per engine frame.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked)
            {
                UnityEngine.EngineLoop.FrameUpdate += Update;
                hooked = true;
            }
            tweens.Add(t);
            return t;
        }

        static void Update()
        {
            double dt = UnityEngine.Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.nested || !t.active) continue;
                try
                {
                    t.Update(dt);
                }
                catch (Exception e)
                {
                    t.active = false;
                    UnityEngine.Debug.LogError("DOTween: a tween callback failed and the tween was dropped: " + e);
                }
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }

        internal static int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.nested || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                n++;
            }
            tweens.RemoveAll(t => !t.active);
            return n;
        }
    }
}
