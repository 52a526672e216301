// Replacement for DOTween's entry points (not DOTween's code): DOTween.Sequence(), the chained
// settings (SetEase, SetLoops, SetAutoKill, SetDelay, OnKill) and the shortcut methods the game calls
// on Transform and CanvasGroup. Tweens run on UnityEngine.EngineLoop's frames by Time.deltaTime.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Plays the tween this many times from its start (-1: forever).</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // Every loop restarts from the tween's start, as DOTween's optional LoopType argument
            // (Yoyo, Incremental) is not taken by this stub.
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        /// <summary>When false the tween stays at its end after completing, until killed.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Called once when the tween is killed, which by default is when it completes.</summary>
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(object target, float duration, Func<Action<float>> startUp)
        {
            return TweenManager.Add(new Tweener(target, duration, startUp));
        }

        static float Lerp(float a, float b, float t)
        {
            return t == 1f ? b : a + (b - a) * t;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }

        /// <summary>
        /// These move shortcuts take no snapping argument, unlike DOTween's, where snapping true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return e => target.localPosition = Lerp(from, endValue, e);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.localPosition.x;
                return e =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(Lerp(from, endValue, e), p.y, p.z);
                };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.localPosition.y;
                return e =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, Lerp(from, endValue, e), p.z);
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e => target.localScale = Lerp(from, endValue, e);
            });
        }

        /// <summary>Tweens the world rotation.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, duration, () =>
            {
                Func<float, Quaternion> at = Rotation(target.rotation, target.eulerAngles, endValue, mode);
                return e => target.rotation = at(e);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, duration, () =>
            {
                Func<float, Quaternion> at = Rotation(target.localRotation, target.localEulerAngles, endValue, mode);
                return e => target.localRotation = at(e);
            });
        }

        static Func<float, Quaternion> Rotation(Quaternion from, Vector3 fromEuler, Vector3 end, RotateMode mode)
        {
            if (mode == RotateMode.LocalAxisAdd)
                return e => from * Quaternion.Euler(Lerp(Vector3.zero, end, e));
            Vector3 to = end;
            if (mode == RotateMode.Fast)
                to = new Vector3(fromEuler.x + Shortest(end.x - fromEuler.x), fromEuler.y + Shortest(end.y - fromEuler.y), fromEuler.z + Shortest(end.z - fromEuler.z));
            return e => e == 1f ? Quaternion.Euler(end) : Quaternion.Euler(Lerp(fromEuler, to, e));
        }

        /// <summary>The same turn as d degrees, in -180..180.</summary>
        static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.alpha;
                return e => target.alpha = Lerp(from, endValue, e);
            });
        }

        /// <summary>Kills the running tweens of this target (completing them first if asked); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillTarget(target, complete);
        }
    }
}
