// Stand-in for DOTween: a small working replacement. Tweens move their values frame by frame on
// the engine's clock; a Sequence runs its appended, joined and callback steps in order; OnComplete
// runs once at the end and never after Kill.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core.Easing;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Holds only Linear and OutBack, while DOTween offers many more eases.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutBack
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        /// <summary>
        /// Defaults to Linear in this stub, while DOTween's default ease is OutQuad, so a tween
        /// without SetEase moves evenly here.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal bool independentUpdate;
        internal bool killed;
        internal bool completed;
        internal TweenCallback onComplete;

        /// <summary>
        /// Takes no complete argument and never jumps to the end first, unlike DOTween's Kill(bool
        /// complete = false).
        /// </summary>
        public void Kill()
        {
            killed = true;
        }

        /// <summary>
        /// Moves to the given time from the start; at the end it completes and calls OnComplete once.
        /// </summary>
        internal void Goto(float time)
        {
            if (killed || completed)
            {
                return;
            }

            elapsed = Math.Min(time, duration);
            Render(elapsed);
            if (time >= duration && !killed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal abstract void Render(float time);
    }

    public sealed class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float> apply;
        private bool begun;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Render(float time)
        {
            if (!begun)
            {
                begun = true;
                begin();
            }

            apply(duration <= 0f ? 1f : EaseManager.Evaluate(ease, time / duration));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> steps = new List<(float, Tween, TweenCallback)>();
        private float lastStart;
        private int fired;

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            DOTween.active.Remove(tween);
            steps.Add((at, tween, callback));
            duration = Math.Max(duration, at + (tween?.duration ?? 0f));
            lastStart = at;
        }

        internal float End => duration;
        internal float LastStart => lastStart;

        internal override void Render(float time)
        {
            for (int i = 0; i < steps.Count; i++)
            {
                var step = steps[i];
                if (time < step.at)
                {
                    continue;
                }

                if (step.tween != null)
                {
                    step.tween.Goto(time - step.at);
                }
                else if (i >= fired)
                {
                    fired = i + 1;
                    step.callback?.Invoke();
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        internal static bool Pending => active.Any(t => !t.killed && !t.completed);

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            active.Add(sequence);
            return sequence;
        }

        internal static Tweener To(object target, float duration, Action begin, Action<float> apply)
        {
            var tweener = new Tweener(target, duration, begin, apply);
            active.Add(tweener);
            return tweener;
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in active.ToList())
            {
                tween.Goto(tween.elapsed + (tween.independentUpdate ? unscaledDeltaTime : deltaTime));
            }

            active.RemoveAll(t => t.killed || t.completed);
        }

        internal static void Kill(object target)
        {
            foreach (Tween tween in active.Where(t => t.target == target))
            {
                tween.Kill();
            }
        }

        internal static void Clear() => active.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static Sequence Append(this Sequence sequence, Tween tween)
        {
            sequence.Add(sequence.End, tween, null);
            return sequence;
        }

        public static Sequence Join(this Sequence sequence, Tween tween)
        {
            sequence.Add(sequence.LastStart, tween, null);
            return sequence;
        }

        public static Sequence AppendCallback(this Sequence sequence, TweenCallback callback)
        {
            sequence.Add(sequence.End, null, callback);
            return sequence;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Reads the start value when the tween begins, then sets at(start, eased time) each frame.
        /// </summary>
        private static Tweener Value<T>(object target, Func<T> get, Action<T> set, Func<T, float, T> at, float duration)
        {
            T start = default;
            return DOTween.To(target, duration, () => start = get(), t => set(at(start, t)));
        }

        private static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration) =>
            Value(target, get, set, (start, t) => start + (endValue - start) * t, duration);

        private static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration) =>
            Value(target, get, set, (start, t) => start + (endValue - start) * t, duration);

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
            Float(target, () => target.volume, v => target.volume = v, endValue, duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Float(target, () => target.color.a, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v), endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            Value(target, () => target.color, c => target.color = c, (start, t) => new Color(
                start.r + (endValue.r - start.r) * t, start.g + (endValue.g - start.g) * t,
                start.b + (endValue.b - start.b) * t, start.a + (endValue.a - start.a) * t), duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            Vector(target, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            Value(target, () => target.anchoredPosition, v => target.anchoredPosition = v, (start, t) => start + (endValue - start) * t, duration);

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            Float(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);

        /// <summary>
        /// Shakes the scale around its start value with a fading swing and ends back on it.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Value(target, () => target.localScale, v => target.localScale = v,
                (start, t) => t >= 1f ? start : start + punch * ((float)Math.Sin(t * Math.PI * vibrato) * (1f - t)), duration);

        /// <summary>
        /// Returns nothing and takes no complete flag, unlike DOTween's DOKill, which returns how
        /// many tweens it killed.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>
        /// Takes time already divided by duration and a fixed overshoot of 1.70158, DOTween's
        /// default; DOTween's own Evaluate also takes duration, overshoot and period.
        /// </summary>
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                default:
                    return t;
            }
        }
    }
}
