// Stand-in for DOTween (DG.Tweening): a small tween engine stepped by the Host's frames, with the
// shortcuts, sequences and settings the scripts call. Motion is linear whatever the ease; end
// values and callbacks are exact.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutSine, OutBack, InOutCirc }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public enum LogBehaviour { ErrorsOnly }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, lastLoop;
        internal LoopType loopType;
        internal bool isRelative, started, complete, killed;
        internal TweenCallback onComplete, onUpdate;

        public float Duration(bool includeLoops = true) { return includeLoops && loops > 1 ? duration * loops : duration; }

        internal float FullLength { get { return delay + (loops < 0 ? float.PositiveInfinity : duration * loops); } }

        internal abstract void Startup();

        internal abstract void Apply(float t);

        internal virtual void NewLoop() { }

        /// <summary>Puts the tween at p seconds past its delay; true once every loop has run.</summary>
        internal bool Goto(float p)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            bool end = loops >= 0 && p >= duration * loops - 1e-5f;
            int loop = duration <= 0 ? 0 : (int)Math.Floor(p / duration + 1e-6);
            if (end) loop = Math.Max(loops - 1, 0);
            float local = end ? duration : p - loop * duration;
            for (; lastLoop < loop; lastLoop++)
            {
                Apply(Position(lastLoop, duration));
                NewLoop();
            }
            Apply(Position(loop, local));
            return end;
        }

        private float Position(int loop, float local)
        {
            float t = duration <= 0 ? 1 : Math.Min(1f, local / duration);
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t;
        }

        internal void Complete()
        {
            if (complete || killed) return;
            Goto(loops < 0 ? duration : duration * loops);
            Finish();
        }

        internal void Finish()
        {
            complete = true;
            DOTween.active.Remove(this);
            Host.Try(() => onComplete?.Invoke());
        }
    }

    public abstract class Tweener : Tween
    {
        internal virtual void SetFrom() { }
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private readonly T endValue;
        private T from, to;
        internal bool isFrom;

        internal ValueTweener(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        /// <summary>From: the target jumps to the given value now and tweens back to where it was.</summary>
        internal override void SetFrom()
        {
            isFrom = true;
            to = getter();
            from = isRelative ? add(to, endValue) : endValue;
            setter(from);
        }

        internal override void Startup()
        {
            if (isFrom) return;
            from = getter();
            to = isRelative ? add(from, endValue) : endValue;
        }

        internal override void Apply(float t) { setter(t >= 1 ? to : t <= 0 ? from : lerp(from, to, t)); }
    }

    internal sealed class ShakeTweener : Tweener
    {
        private readonly Transform transform;
        private readonly Vector3 strength;
        private readonly System.Random random = new System.Random(1);
        private Vector3 origin;

        internal ShakeTweener(Transform t, float duration, Vector3 strength)
        {
            transform = t;
            this.duration = duration;
            this.strength = strength;
        }

        internal override void Startup() { origin = transform.localPosition; }

        internal override void Apply(float t)
        {
            float k = (1 - t) * (float)(random.NextDouble() * 2 - 1);
            transform.localPosition = t >= 1 ? origin : origin + strength * k;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private readonly HashSet<object> done = new HashSet<object>();
        private float lastStart, position;

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t)
        {
            Insert(lastStart, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            lastStart = atPosition;
            items.Add((atPosition, t, null));
            duration = Math.Max(duration, atPosition + t.FullLength);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        internal override void Startup() { }

        internal override void NewLoop()
        {
            done.Clear();
            position = loopType == LoopType.Yoyo && lastLoop % 2 == 0 ? duration : 0;
        }

        internal override void Apply(float t)
        {
            float now = t * duration;
            bool forward = now >= position;
            position = now;
            foreach (var item in items)
            {
                if (item.callback != null)
                {
                    if (forward && now >= item.at - 1e-5f && done.Add(item)) Host.Try(() => item.callback());
                    continue;
                }
                var tw = item.tween;
                float p = now - item.at - tw.delay;
                if (p < 0 && !tw.started) continue;
                bool end = tw.Goto(Math.Max(0, p));
                Host.Try(() => tw.onUpdate?.Invoke());
                if (end && forward && done.Add(item)) Host.Try(() => tw.onComplete?.Invoke());
            }
        }
    }

    /// <summary>A yield instruction that waits until the tween completes or is killed.</summary>
    internal sealed class TweenWait : CustomYieldInstruction
    {
        private readonly Tween tween;
        internal TweenWait(Tween t) { tween = t; }
        public override bool keepWaiting { get { return !tween.complete && !tween.killed; } }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        /// <summary>
        /// The settings are ignored and null comes back, whereas DOTween.Init applies them and
        /// returns its init object.
        /// </summary>
        public static object Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            return null;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Floats(null, () => getter(), v => setter(v), endValue, duration);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Vectors(null, () => getter(), v => setter(v), endValue, duration);
        }

        internal static Tweener Floats(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return Add(new ValueTweener<float>(get, set, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b) { target = target });
        }

        internal static Tweener Vectors(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return Add(new ValueTweener<Vector3>(get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b) { target = target });
        }

        /// <summary>Completes every running tween, callbacks included.</summary>
        public static int CompleteAll(bool withCallbacks = true)
        {
            // withCallbacks is ignored: each tween's onComplete runs whatever is passed, since
            // Complete ends in Finish.
            var list = active.ToList();
            foreach (var t in list) t.Complete();
            return list.Count;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        internal static void Kill(object target, bool complete)
        {
            foreach (var t in active.Where(t => ReferenceEquals(t.target, target)).ToList())
            {
                if (complete) t.Complete();
                else
                {
                    t.killed = true;
                    active.Remove(t);
                }
            }
        }

        /// <summary>One frame: tweens of destroyed targets are dropped, the rest move on.</summary>
        internal static void Step(float dt)
        {
            foreach (var t in active.ToList())
            {
                if (!active.Contains(t)) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                    active.Remove(t);
                    continue;
                }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                bool end = t.Goto(t.elapsed - t.delay);
                Host.Try(() => t.onUpdate?.Invoke());
                if (end) t.Finish();
            }
        }

        internal static void Clear() { active.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static Tweener From(this Tweener t)
        {
            t.SetFrom();
            return t;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            // snapping is ignored here and in the other move shortcuts; DOTween rounds the values
            // to whole numbers when it is true.
            return DOTween.Vectors(t, () => t.position, v => t.position = v, end, duration);
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Floats(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, duration);
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Floats(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.Vectors(t, () => t.localPosition, v => t.localPosition = v, end, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Floats(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), end, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Floats(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), end, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Vectors(t, () => t.localScale, v => t.localScale = v, end, duration);
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            return DOTween.Floats(t, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), end, duration);
        }

        /// <summary>Turns by Euler angles; Fast takes the short way, FastBeyond360 the full turn, LocalAxisAdd adds.</summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Both DORotate and DOLocalRotate tween localEulerAngles here, while DOTween's
            // DORotate turns the world rotation; on a child of a rotated parent the results
            // differ.
            return Rotate(t, end, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, end, duration, mode);
        }

        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 by, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored and the turn is added to localEulerAngles as an
            // ordinary relative tween, so two such tweens on one transform do not blend as in
            // DOTween: each writes the whole angle from its own start.
            return Rotate(t, by, duration, RotateMode.LocalAxisAdd);
        }

        private static Tweener Rotate(Transform t, Vector3 end, float duration, RotateMode mode)
        {
            Tweener tw = null;
            tw = DOTween.Vectors(t, () =>
            {
                var from = t.localEulerAngles;
                if (mode == RotateMode.Fast)
                {
                    return new Vector3(Near(from.x, end.x), Near(from.y, end.y), Near(from.z, end.z));
                }
                return from;
            }, v => t.localEulerAngles = v, end, duration);
            if (mode == RotateMode.LocalAxisAdd) tw.SetRelative();
            return tw;
        }

        /// <summary>The start angle moved by whole turns to lie within 180 degrees of the end.</summary>
        private static float Near(float from, float end)
        {
            while (from - end > 180) from -= 360;
            while (end - from > 180) from += 360;
            return from;
        }

        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // vibrato, randomness, snapping and fadeOut are ignored: each frame the offset is
            // strength times one random factor in [-1, 1], scaled by the remaining fraction (1 -
            // t), so the shake always fades, and with the generator seeded with 1 every shake
            // draws the same numbers.
            return DOTween.Add(new ShakeTweener(t, duration, strength) { target = t });
        }

        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            return DOTween.Floats(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, end, duration);
        }

        /// <summary>
        /// Returns nothing, where DOTween's DOKill returns how many tweens it killed.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false) { DOTween.Kill(target, complete); }

        /// <summary>
        /// withCallbacks is ignored and the count DOTween returns is not given; this is DOKill with
        /// complete set to true.
        /// </summary>
        public static void DOComplete(this Component target, bool withCallbacks = false) { DOTween.Kill(target, true); }
    }
}
