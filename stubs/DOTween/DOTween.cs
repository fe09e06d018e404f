// Stand-in for DOTween (namespace DG.Tweening): tweens and sequences that Host advances once a frame.
// A tween plays from the frame after it is made, reads its start value when it begins to run, moves
// linearly, calls OnUpdate each frame and OnComplete once at its end.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        internal float duration, elapsed;
        internal bool begun, killed, completed;
        readonly int createdFrame = Time.frameCount;

        protected Tween() { DOTween.active.Add(this); }

        internal bool Ready => createdFrame < Time.frameCount;

        /// <summary>Moves the tween on by dt; returns the time left over once it has ended, or -1.</summary>
        internal virtual float Advance(float dt)
        {
            if (!begun) { begun = true; Begin(); }
            elapsed += dt;
            bool end = elapsed >= duration - 0.0001f;
            Apply(end || duration <= 0 ? 1f : elapsed / duration);
            onUpdate?.Invoke();
            if (!end) return -1;
            Finish();
            return Math.Max(0, elapsed - duration);
        }

        internal void Finish()
        {
            completed = true;
            onComplete?.Invoke();
        }

        internal virtual void Begin() { }
        internal virtual void Apply(float t) { }

        internal void Kill() => killed = true;
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin() => begin?.Invoke();
        internal override void Apply(float t) => apply(t);
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> steps = new List<Tween>();
        int current;

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            steps.Add(tween);
            return this;
        }

        public Sequence AppendInterval(float interval) => Append(new Tweener(interval, null, t => { }));

        internal override float Advance(float dt)
        {
            while (current < steps.Count)
            {
                float left = steps[current].Advance(dt);
                if (left < 0) { onUpdate?.Invoke(); return -1; }
                current++;
                dt = left;
            }
            onUpdate?.Invoke();
            Finish();
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => from = getter(), t => setter(from + (endValue - from) * t));
        }

        internal static void Step(float dt)
        {
            foreach (var tween in active.ToArray())
            {
                if (!tween.killed && tween.Ready && tween.Advance(dt) < 0) continue;
                if (tween.killed || tween.completed) active.Remove(tween);
            }
        }

        internal static void Clear() => active.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            return new Tweener(duration, () => { from = get(); to = end(from); }, t => set(from + (to - from) * t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Move(duration, () => target.position, v => target.position = v, _ => endValue);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Move(duration, () => target.localPosition, v => target.localPosition = v, _ => endValue);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Move(duration, () => target.localPosition, v => target.localPosition = v, from => new Vector3(from.x, endValue, from.z));

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Move(duration, () => target.localScale, v => target.localScale = v, _ => endValue);

        /// <summary>Moves to the end point while hopping numJumps times jumpPower high.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = target.position, t =>
                target.position = from + (endValue - from) * t + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * t))));
        }

        /// <summary>Swings the z angle, fading out, and ends where it began.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            // In this stub the randomness argument is ignored and the swing is a fixed sine on z
            // only. DOTween's shake picks random directions.
            return new Tweener(duration, () => from = target.eulerAngles, t =>
                target.eulerAngles = from + new Vector3(0, 0, strength * (float)Math.Sin(2 * Math.PI * vibrato * t) * (1 - t)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration);

        /// <summary>Reveals the text a character at a time.</summary>
        public static Tweener DOText(this TMP_Text target, string endValue, float duration) =>
            new Tweener(duration, null, t => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * t)));
    }
}
