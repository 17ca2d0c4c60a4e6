// Stand-in for DOTween (DG.Tweening): real tweens over the engine stand-in's simulated time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum RotateMode { Fast, WorldAxisAdd, LocalAxisAdd }
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Func<bool> alive;
        internal int loops = 1;
        public TweenCallback onComplete;

        internal void Step(float dt, out bool done)
        {
            done = false;
            if (!alive()) { done = true; return; }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            apply(t);
            if (t < 1) return;
            if (loops < 0 || --loops > 0) { elapsed = 0; return; }
            done = true;
            if (onComplete != null) onComplete();
        }
    }
    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> s_tweens = new List<Tween>();

        internal static Tweener Start(float duration, Func<bool> alive, Action<float> apply)
        {
            Tweener t = new Tweener { duration = duration, alive = alive, apply = apply };
            s_tweens.Add(t);
            return t;
        }

        internal static void Clear() { s_tweens.Clear(); }

        /// <summary>Advances every tween; the engine stand-in's player loop calls it once a frame.</summary>
        public static void Tick(float dt)
        {
            foreach (Tween t in s_tweens.ToList())
            {
                bool done;
                try { t.Step(dt, out done); }
                catch (Exception e) { Debug.LogException(e); done = true; }
                if (done) s_tweens.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Ignores the ease and returns the tween unchanged, so every stub tween runs linearly;
        /// DOTween itself shapes progress by the chosen ease, and its default is not linear.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Plays the tween that many times; -1 repeats it without end.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Captures the start value when the tween is created, whereas DOTween reads it when the
        /// tween starts on its first update, so a change to the target in between is not picked up
        /// here.
        /// </summary>
        static Tweener Vector(UnityEngine.Object target, float duration, Vector3 from, Vector3 to, Action<Vector3> set)
        {
            return DOTween.Start(duration, () => target, t => set(Vector3.Lerp(from, to, t)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, target.position, endValue, v => target.position = v);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, target.localScale, endValue, v => target.localScale = v);
        }
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = target.eulerAngles;
            Vector3 to = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? from + endValue : endValue;
            return Vector(target, duration, from, to, v => target.eulerAngles = v);
        }
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float from = target.anchoredPosition.x;
            return DOTween.Start(duration, () => target, t => target.anchoredPosition = new Vector2(from + (endValue - from) * t, target.anchoredPosition.y));
        }
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = target.color;
            return DOTween.Start(duration, () => target, t => target.color = Color.Lerp(from, endValue, t));
        }
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            float from = target.GetFloat(property);
            return DOTween.Start(duration, () => target, t => target.SetFloat(property, from + (endValue - from) * t));
        }
    }
}

namespace DG.Tweening.Core { }
namespace DG.Tweening.Plugins.Options { }
