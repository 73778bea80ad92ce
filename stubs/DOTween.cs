// Stands in for DOTween (namespace DG.Tweening) and DOTween Pro's DOTweenAnimation component: a small
// working replacement written for this project from the calls its scripts make. Tweens advance with
// the engine's frame loop (UnityEngine.EngineLoop calls DOTween.Tick each frame and DOTween.Clear on
// reset), really move the transform, colour... to the end value, and honour loops (Restart, Yoyo,
// -1 = infinite), relative values, ids, eases, sequences (Append, Insert, PrependInterval) and
// OnComplete. A tween takes its start value when it first runs, so settings chained after creation
// still apply. A tween whose target is destroyed stops silently.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum PathType { Linear }
    public enum PathMode { Full3D }
    public enum LoopType { Restart, Yoyo }
    public enum Ease { Linear, InQuad, InOutQuad }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal object id;
        internal float duration, elapsed;
        internal int loops = 1, lastLoop;
        internal LoopType loopType;
        internal Ease ease;
        internal bool isRelative, started, alive = true, paused, inSequence;
        internal TweenCallback onComplete;
        internal float seqAt, seqLocal = -1f; // place in the owning sequence, last local time applied

        // Length of all loops (an infinite loop counts once, as it does inside a sequence).
        internal float Full { get { return duration * (loops < 0 ? 1 : Math.Max(loops, 1)); } }

        internal virtual bool TargetGone() { return !ReferenceEquals(target, null) && target == null; }
        internal virtual void Startup() { }
        internal abstract void ApplyAt(float loopTime);

        internal bool Matches(object targetOrId)
        {
            return targetOrId != null && (ReferenceEquals(target, targetOrId) || Equals(id, targetOrId));
        }

        // Shows the tween at the given time since it started (loops included).
        internal void Goto(float total)
        {
            if (TargetGone()) return;
            int last = loops < 0 ? 0 : Math.Max(loops, 1) - 1, loop;
            float lt;
            if (duration <= 0f) { loop = last; lt = duration; }
            else if (loops >= 0 && total >= Full) { loop = last; lt = duration; }
            else { loop = (int)(total / duration); lt = total - loop * duration; }
            if (!started) { started = true; lastLoop = loop; Startup(); }
            if (loop != lastLoop)
            {
                // A new loop began: finish the previous one, then jump to the new loop's start
                // (matters for sequences, whose children must be rewound in order).
                ApplyAt(loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : duration);
                ApplyAt(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration : 0f);
                lastLoop = loop;
            }
            ApplyAt(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - lt : lt);
        }

        // Complete: a finite tween jumps to its end; an infinite one has no end and stays where it is.
        internal void Finish(bool callbacks)
        {
            DOTween.Remove(this);
            if (loops < 0) return;
            Goto(Full);
            if (callbacks && onComplete != null) onComplete();
        }
    }

    public sealed class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply; // eased progress 0..1

        internal override void Startup() { if (startup != null) startup(); }

        internal override void ApplyAt(float loopTime)
        {
            if (TargetGone()) return;
            float f = duration > 0f ? Math.Clamp(loopTime / duration, 0f, 1f) : 1f;
            switch (ease)
            {
                case Ease.InQuad: f = f * f; break;
                case Ease.InOutQuad: f = f < 0.5f ? 2f * f * f : 1f - (2f - 2f * f) * (2f - 2f * f) / 2f; break;
            }
            apply(f);
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        float lastTime;

        internal void Add(float at, Tween t)
        {
            if (t == null) return;
            DOTween.Remove(t);
            t.alive = true;
            t.inSequence = true;
            t.seqAt = at;
            items.Add(t);
            duration = Math.Max(duration, at + t.Full);
        }

        internal override bool TargetGone() { return items.Any(t => t.TargetGone()); }

        internal override void ApplyAt(float time)
        {
            bool forward = time >= lastTime;
            lastTime = time;
            // Forward: earlier children first; backward (restart, yoyo): later ones first.
            IEnumerable<Tween> order = forward ? items.OrderBy(t => t.seqAt) : items.OrderByDescending(t => t.seqAt + t.Full);
            foreach (Tween t in order.ToList())
            {
                if (!t.alive || (!t.started && time < t.seqAt)) continue;
                float local = Math.Clamp(time - t.seqAt, 0f, t.Full);
                if (local == t.seqLocal) continue;
                t.seqLocal = local;
                t.Goto(local);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween { live.Add(t); return t; }

        internal static void Remove(Tween t) { t.alive = false; live.Remove(t); }

        internal static void Tick(float dt)
        {
            ExceptionDispatchInfo error = null;
            foreach (Tween t in live.ToArray())
            {
                if (!t.alive || t.inSequence) continue;
                if (t.TargetGone()) { Remove(t); continue; }
                if (t.paused) continue;
                t.elapsed += dt;
                if (t.loops < 0 && t.duration > 0f && t.elapsed >= 2f * t.duration) t.elapsed %= 2f * t.duration;
                t.Goto(t.elapsed);
                if (t.alive && t.loops >= 0 && t.elapsed >= t.Full)
                {
                    Remove(t);
                    // A failing callback must not stop the other tweens; the engine logs the error.
                    try { if (t.onComplete != null) t.onComplete(); }
                    catch (Exception e) { error = error ?? ExceptionDispatchInfo.Capture(e); }
                }
            }
            if (error != null) error.Throw();
        }

        internal static void Clear()
        {
            foreach (Tween t in live) t.alive = false;
            live.Clear();
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            int n = 0;
            foreach (Tween t in live.ToArray())
                if (t.alive && t.Matches(targetOrId)) { n++; t.Finish(withCallbacks); }
            return n;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in live.ToArray())
                if (t.alive && t.Matches(targetOrId)) { n++; TweenExtensions.Kill(t, complete); }
            return n;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.alive) return;
            if (complete) t.Finish(true);
            else DOTween.Remove(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            foreach (Tween t in s.items) t.seqAt += interval;
            s.duration += interval;
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        // A tween of a few floats (the parts of a vector or colour): from the value read at start-up
        // to end(start, isRelative). Snapping rounds the values in between; the ends are exact.
        internal static Tweener To(UnityEngine.Object target, float duration, bool snapping,
            Func<float[]> get, Action<float[]> set, Func<float[], bool, float[]> end)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            float[] a = null, b = null;
            t.startup = () => { a = get(); b = end(a, t.isRelative); };
            t.apply = f =>
            {
                float[] v = new float[a.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = f >= 1f ? b[i] : f <= 0f ? a[i] : a[i] + (b[i] - a[i]) * f;
                    if (snapping && f > 0f && f < 1f) v[i] = MathF.Round(v[i]);
                }
                set(v);
            };
            return DOTween.Add(t);
        }

        static Tweener To(UnityEngine.Object target, float duration, bool snapping,
            Func<float[]> get, Action<float[]> set, float[] endValue)
        {
            return To(target, duration, snapping, get, set, (a, relative) =>
            {
                if (!relative) return endValue;
                float[] b = new float[a.Length];
                for (int i = 0; i < b.Length; i++) b[i] = a[i] + endValue[i];
                return b;
            });
        }

        // Goes out towards the punch and swings back (vibrato half-swings, the back swings scaled by
        // elasticity 0..1), dying away to end exactly where it started. Always relative to the start.
        static Tweener Punch(UnityEngine.Object target, float duration, int vibrato, float elasticity, bool snapping,
            Func<float[]> get, Action<float[]> set, float[] punch)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            float[] a = null;
            float back = Math.Clamp(elasticity, 0f, 1f);
            int swings = Math.Max(vibrato, 1);
            t.startup = () => { a = get(); };
            t.apply = f =>
            {
                float k = f >= 1f ? 0f : MathF.Sin(MathF.PI * swings * f) * (1f - f);
                if (k < 0f) k *= back;
                float[] v = new float[a.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    float o = punch[i] * k;
                    v[i] = a[i] + (snapping ? MathF.Round(o) : o);
                }
                set(v);
            };
            return DOTween.Add(t);
        }

        static float[] F(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        static Vector3 V3(float[] v) { return new Vector3(v[0], v[1], v[2]); }
        static float[] F(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
        static Color C(float[] v) { return new Color(v[0], v[1], v[2], v[3]); }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, snapping, () => F(target.position), v => target.position = V3(v), F(endValue));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, snapping, () => new[] { target.position.x },
                v => { Vector3 p = target.position; p.x = v[0]; target.position = p; }, new[] { endValue });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, snapping, () => new[] { target.localPosition.x },
                v => { Vector3 p = target.localPosition; p.x = v[0]; target.localPosition = p; }, new[] { endValue });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, snapping, () => new[] { target.localPosition.y },
                v => { Vector3 p = target.localPosition; p.y = v[0]; target.localPosition = p; }, new[] { endValue });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, false, () => F(target.eulerAngles), v => target.eulerAngles = V3(v), F(endValue));
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato,
            float elasticity, bool snapping = false)
        {
            return Punch(target, duration, vibrato, elasticity, snapping,
                () => F(target.localPosition), v => target.localPosition = V3(v), F(punch));
        }

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato,
            float elasticity, bool snapping = false)
        {
            return Punch(target, duration, vibrato, elasticity, snapping,
                () => new[] { target.anchoredPosition.x, target.anchoredPosition.y },
                v => target.anchoredPosition = new Vector2(v[0], v[1]), new[] { punch.x, punch.y });
        }

        // Straight lines through the points (from where the transform is when the tween starts), the
        // time shared by length, ending exactly on the last point.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            Vector3[] pts = null;
            float[] dist = null;
            t.startup = () =>
            {
                Vector3 s = target.localPosition;
                pts = new Vector3[path.Length + 1];
                pts[0] = s;
                for (int i = 0; i < path.Length; i++)
                    pts[i + 1] = t.isRelative ? new Vector3(s.x + path[i].x, s.y + path[i].y, s.z + path[i].z) : path[i];
                dist = new float[pts.Length];
                for (int i = 1; i < pts.Length; i++)
                {
                    float dx = pts[i].x - pts[i - 1].x, dy = pts[i].y - pts[i - 1].y, dz = pts[i].z - pts[i - 1].z;
                    dist[i] = dist[i - 1] + MathF.Sqrt(dx * dx + dy * dy + dz * dz);
                }
            };
            t.apply = f =>
            {
                float total = dist[dist.Length - 1];
                if (f >= 1f || total <= 0f) { target.localPosition = pts[pts.Length - 1]; return; }
                if (f <= 0f) { target.localPosition = pts[0]; return; }
                float d = f * total;
                int i = 1;
                while (i < pts.Length - 1 && dist[i] < d) i++;
                float seg = dist[i] - dist[i - 1], u = seg > 0f ? (d - dist[i - 1]) / seg : 1f;
                Vector3 p = pts[i - 1], q = pts[i];
                target.localPosition = new Vector3(p.x + (q.x - p.x) * u, p.y + (q.y - p.y) * u, p.z + (q.z - p.z) * u);
            };
            return DOTween.Add(t);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return To(target, duration, false, () => F(target.color), v => target.color = C(v), F(endValue));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return To(target, duration, false, () => F(target.color), v => target.color = C(v), F(endValue));
        }
    }

    // DOTween Pro's inspector-set animation. Here it holds one plain tween on its own transform: a
    // scale pulse (up 15% and back, 0.5 s each way, looping forever). It is made on first use and
    // does not play until asked (DORestart or DOPlay).
    public class DOTweenAnimation : MonoBehaviour
    {
        Tween tween;

        public bool isPlaying { get { return tween != null && tween.alive && !tween.paused; } }

        Tween Get()
        {
            Transform tr = transform;
            // A copy made by Instantiate may carry the original's tween: make its own.
            if (tween == null || !tween.alive || !ReferenceEquals(tween.target, tr))
            {
                tween = ShortcutExtensions.To(tr, 0.5f, false,
                    () => new[] { tr.localScale.x, tr.localScale.y, tr.localScale.z },
                    v => tr.localScale = new Vector3(v[0], v[1], v[2]),
                    (a, relative) => new[] { a[0] * 1.15f, a[1] * 1.15f, a[2] * 1.15f })
                    .SetLoops(-1, LoopType.Yoyo);
                tween.paused = true;
            }
            return tween;
        }

        public void DORestart(bool fromHere = false)
        {
            Tween t = Get();
            if (fromHere) t.started = false; // the start value is taken again from where it is now
            else if (t.started) t.Goto(0f);
            t.elapsed = 0f;
            t.paused = false;
        }

        public void DOPause() { Get().paused = true; }

        public void DOPlay() { Get().paused = false; }
    }
}
