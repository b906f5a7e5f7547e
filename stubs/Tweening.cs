// Stand-in for DOTween (DG.Tweening): each tween moves its value to the end over its duration in
// scaled time, loops, then calls OnComplete. Eases are taken as linear. Not DOTween's code.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public delegate void TweenCallback();

    public class Tween
    {
        UnityEngine.Object target;
        Func<float[]> getter;
        Action<float[]> setter;
        float[] start_value, end_value;
        float duration, elapsed;
        int loop;
        internal int loops = 1;
        internal bool speed_based, relative;
        internal TweenCallback on_complete;

        internal static T Start<T>(UnityEngine.Object target, Func<float[]> getter, Action<float[]> setter, float[] endValue, float duration) where T : Tween, new()
        {
            T t = new T { target = target, getter = getter, setter = setter, end_value = endValue, duration = duration };
            Engine.tweens.Add(t);
            return t;
        }

        float[] Lerp(float part)
        {
            float[] v = new float[end_value.Length];
            for (int i = 0; i < v.Length; i++) v[i] = start_value[i] + (end_value[i] - start_value[i]) * part;
            return v;
        }

        // Moves the tween on by dt seconds; true once it has ended (or its target is gone).
        internal bool Advance(float dt)
        {
            if (!target) return true;
            if (start_value == null)
            {
                start_value = getter();
                float distance = 0;
                for (int i = 0; i < end_value.Length; i++)
                {
                    if (relative) end_value[i] += start_value[i];
                    distance += (end_value[i] - start_value[i]) * (end_value[i] - start_value[i]);
                }
                // A speed-based tween's duration was given as units per second.
                if (speed_based) duration = (float)Math.Sqrt(distance) / duration;
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                setter(end_value);
                elapsed = duration > 0 ? elapsed - duration : 0;
                if (++loop >= loops)
                {
                    if (on_complete != null) Engine.Guard(() => on_complete());
                    return true;
                }
            }
            setter(Lerp(elapsed / duration));
            return false;
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        /// <summary>
        /// A loop count of -1, which DOTween reads as infinite, completes here after a single pass,
        /// since ++loop reaches it at once.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetSpeedBased<T>(this T t) where T : Tween { t.speed_based = true; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.on_complete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        static Vector3 V(float[] f) { return new Vector3(f[0], f[1], f[2]); }

        /// <summary>
        /// Snapping is ignored here, whereas DOTween rounds the values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tween.Start<Tweener>(t, () => F(t.position), v => t.position = V(v), F(endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tween.Start<Tweener>(t, () => F(t.localPosition), v => t.localPosition = V(v), F(endValue), duration);
        }

        /// <summary>
        /// Fast and FastBeyond360 both lerp the Euler angles straight here, so a turn from 350 to
        /// 10 goes the long way round, unlike DOTween's Fast mode.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tween = Tween.Start<Tweener>(t, () => F(t.eulerAngles), v => t.eulerAngles = V(v), F(endValue), duration);
            tween.relative = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd;
            return tween;
        }

        /// <summary>
        /// The mode is ignored here, whereas DOTween honours it, so a LocalAxisAdd turn is taken as
        /// absolute and not added.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tween.Start<Tweener>(t, () => F(t.localEulerAngles), v => t.localEulerAngles = V(v), F(endValue), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Tween.Start<Tweener>(t, () => F(t.localScale), v => t.localScale = V(v), F(endValue), duration);
        }

        // The arc of the jumps is left out: the object goes straight to its end.
        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Tween.Start<Sequence>(t, () => F(t.position), v => t.position = V(v), F(endValue), duration);
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return Tween.Start<Tweener>(r, () => new[] { r.color.r, r.color.g, r.color.b, r.color.a },
                v => r.color = new Color(v[0], v[1], v[2], v[3]), new[] { endValue.r, endValue.g, endValue.b, endValue.a }, duration);
        }

        public static Tweener DOFade(this AudioSource s, float endValue, float duration)
        {
            return Tween.Start<Tweener>(s, () => new[] { s.volume }, v => s.volume = v[0], new[] { endValue }, duration);
        }
    }
}
