/*
 * Stand-in for DOTween (DG.Tweening): tweens and sequences that really run on the stand-in
 * engine's frame loop with linear interpolation. A tween starts on its own, a tween inside a
 * sequence is driven by the sequence, and OnComplete fires once when a finite tween ends. A
 * tween on a transform dies with it, as in DOTween's safe mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear }

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int completedLoops;
        internal bool playing = true;
        internal bool killed;
        internal bool begun;
        internal bool inSequence;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;

        internal abstract void Begin();
        internal abstract void Apply(float elapsedTime);
        internal virtual bool TargetGone { get { return !ReferenceEquals(target, null) && target == null; } }
    }

    public sealed class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;   // takes the share of the duration done, 0 to 1

        internal override void Begin() { begin?.Invoke(); }
        internal override void Apply(float elapsedTime)
        {
            apply?.Invoke(duration <= 0 ? 1f : Math.Min(elapsedTime / duration, 1f));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> _items = new List<(float, Tween)>();
        private float _cursor, _lastStart;

        public Sequence Append(Tween t) { Insert(_cursor, t); _lastStart = _cursor; _cursor += t.duration; return this; }
        public Sequence Join(Tween t) { Insert(_lastStart, t); return this; }
        public Sequence AppendInterval(float interval) { _cursor += interval; duration = Math.Max(duration, _cursor); return this; }

        private void Insert(float at, Tween t)
        {
            t.inSequence = true;
            _items.Add((at, t));
            duration = Math.Max(duration, at + t.duration);
        }

        internal override bool TargetGone { get { return _items.Any(i => i.tween.TargetGone); } }

        internal override void Begin()
        {
            foreach (var item in _items) { item.tween.begun = false; item.tween.completedLoops = 0; }
        }

        internal override void Apply(float elapsedTime)
        {
            foreach (var (at, t) in _items)
            {
                if (elapsedTime < at || t.completedLoops > 0) continue;
                if (!t.begun) { t.begun = true; t.Begin(); }
                t.Apply(elapsedTime - at);
                if (elapsedTime - at >= t.duration) { t.completedLoops = 1; DOTween.Complete(t); }
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween { _tweens.Add(t); return t; }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static void KillAll() { _tweens.Clear(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener { duration = duration, begin = () => from = getter(), apply = k => setter(from + (endValue - from) * k) });
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color from = default;
            return Add(new Tweener { duration = duration, begin = () => from = getter(), apply = k => setter(Color.Lerp(from, endValue, k)) });
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            Color from = default;
            return Add(new Tweener
            {
                duration = duration,
                begin = () => from = getter(),
                apply = k => { Color c = getter(); c.a = from.a + (endValue - from.a) * k; setter(c); }
            });
        }

        internal static void Complete(Tween t)
        {
            try { t.onComplete?.Invoke(); }
            catch (Exception e) { Host.Errors.Add(e); Console.WriteLine("Exception: " + e); }
        }

        /// <summary>Advances every playing tween that no sequence drives; the engine calls it each frame.</summary>
        internal static void Tick(float deltaTime)
        {
            foreach (Tween t in _tweens.ToList())
            {
                if (t.killed || t.inSequence) { _tweens.Remove(t); continue; }
                if (!t.playing) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                try
                {
                    if (!t.begun) { t.begun = true; t.Begin(); }
                    t.elapsed += deltaTime;
                    t.Apply(t.elapsed);
                }
                catch (Exception e)
                {
                    Console.WriteLine("DOTween: tween killed, its target failed: " + e.Message);
                    t.killed = true;
                    continue;
                }
                if (t.elapsed < t.duration) continue;
                t.completedLoops++;
                // Each loop clears begun, so Begin re-reads the start value. A looped move, scale
                // or fade then starts from its own end value and later loops change nothing. In
                // DOTween, a restart loop instead goes back to the first start value each time.
                if (t.loops == -1 || t.completedLoops < t.loops) { t.elapsed = 0; t.begun = false; continue; }
                t.killed = true;
                Complete(t);
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            // ignoreTimeScale is ignored in this stub: the delay counts down with whatever
            // deltaTime Tick receives. In DOTween, the default of true makes the delay run on
            // unscaled time.
            return DOTween.Add(new Tweener { duration = delay, onComplete = callback });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }   // every ease runs linear here
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        /// <summary>
        /// The complete argument is ignored in this stub: Kill(true) only marks the tween killed
        /// and never runs OnComplete. DOTween instead completes the tween, calling OnComplete,
        /// before killing it.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.killed = true; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Move(target, duration, (from, k) => new Vector3(from.x + (endValue - from.x) * k, from.y, from.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Move(target, duration, (from, k) => new Vector3(from.x, from.y + (endValue - from.y) * k, from.z));
        }

        private static Tweener Move(Transform target, float duration, Func<Vector3, float, Vector3> at)
        {
            Vector3 from = default;
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = () => from = target.localPosition, apply = k => target.localPosition = at(from, k) });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = () => from = target.localScale, apply = k => target.localScale = Vector3.Lerp(from, endValue, k) });
        }
    }
}
