// Stand-in for DOTween (DG.Tweening): the tween runner on the engine stand-in's frames, and the shortcuts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.AfterUpdate += () => Run(UpdateType.Normal);
            EngineHost.AfterLateUpdate += () => Run(UpdateType.Late);
            EngineHost.OnReset += () =>
            {
                foreach (var t in _tweens) t.Killed = true;
                _tweens.Clear();
            };
        }

        internal static void Add(Tween t) { _tweens.Add(t); }

        internal static void Remove(Tween t) { _tweens.Remove(t); }

        private static void Run(UpdateType type)
        {
            foreach (var t in _tweens.ToArray())
                if (t.UpdateType == type) t.Step(Time.deltaTime);
            _tweens.RemoveAll(t => t.Killed);
        }

        internal static void Kill(object target)
        {
            foreach (var t in _tweens.ToArray())
                if (!t.Killed && ReferenceEquals(t.Target, target)) t.Kill();
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Make(null, setter.Target as UnityEngine.Object, getter, setter, endValue, duration);
        }

        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return Make(null, setter.Target as UnityEngine.Object, () => getter().a,
                a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static Tweener Make(object target, UnityEngine.Object life, Func<float> get, Action<float> set, float end, float duration)
        {
            return new Tweener(target, life, duration, tw =>
            {
                float s = get(), e = tw.Relative ? s + end : end;
                tw.Distance = Math.Abs(e - s);
                return k => set(s + (e - s) * k);
            });
        }

        internal static Tweener Make(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool angles = false)
        {
            return new Tweener(target, target, duration, tw =>
            {
                Vector3 s = get(), e = tw.Relative ? s + end : end;
                if (angles) e = new Vector3(s.x + Turn(s.x, e.x), s.y + Turn(s.y, e.y), s.z + Turn(s.z, e.z));
                Vector3 d = e - s;
                tw.Distance = Length(d);
                return k => set(s + d * k);
            });
        }

        internal static float Length(Vector3 d) { return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }

        // The shortest signed turn from angle a to angle b, in degrees.
        private static float Turn(float a, float b)
        {
            float d = (b - a) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.Loops = loops;
            t.LoopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.Ease = ease; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.SpeedBased = isSpeedBased; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.Relative = true; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween { t.UpdateType = updateType; return t; }
        public static T OnStart<T>(this T t, Action action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, Action action) where T : Tween { t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, Action action) where T : Tween { t.onPause = action; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return DOTween.Make(t, t, () => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return DOTween.Make(t, t, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);
        }

        // Euler angles, each axis the short way round.
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, true);
        }

        // A Catmull-Rom curve from the current local position through the points, at an even speed.
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType)
        {
            // The pathType argument is ignored, and every path here is a Catmull-Rom curve.
            // DOTween's DOLocalPath follows pathType, whose default, Linear, gives straight
            // segments.
            return new Tweener(t, t, duration, tw =>
            {
                var p = new List<Vector3> { t.localPosition };
                p.AddRange(path);
                const int S = 16; // samples per segment for the length table
                int n = (p.Count - 1) * S;
                var len = new float[n + 1];
                for (int i = 1; i <= n; i++)
                    len[i] = len[i - 1] + DOTween.Length(CatmullRom(p, i / (float)S) - CatmullRom(p, (i - 1) / (float)S));
                tw.Distance = len[n];
                return k =>
                {
                    if (n == 0) { t.localPosition = p[0]; return; }
                    float d = Math.Max(0, Math.Min(1, k)) * len[n];
                    int i = 1;
                    while (i < n && len[i] < d) i++;
                    float seg = len[i] - len[i - 1];
                    float f = seg > 0 ? (d - len[i - 1]) / seg : 1;
                    t.localPosition = CatmullRom(p, (i - 1 + f) / S);
                };
            });
        }

        // u runs from 0 at p[0] to p.Count - 1 at the last point.
        private static Vector3 CatmullRom(List<Vector3> p, float u)
        {
            int i = Math.Min((int)u, p.Count - 2);
            float s = u - i, s2 = s * s, s3 = s2 * s;
            Vector3 p1 = p[i], p2 = p[i + 1];
            Vector3 p0 = i > 0 ? p[i - 1] : p1 + (p1 - p2);
            Vector3 p3 = i + 2 < p.Count ? p[i + 2] : p2 + (p2 - p1);
            return (p1 * 2f + (p2 - p0) * s + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * s2 + (p1 * 3f - p0 - p2 * 3f + p3) * s3) * 0.5f;
        }

        /// <summary>
        /// Unlike DOTween's DOKill, which takes an optional complete flag and returns how many
        /// tweens it killed, this one only kills, never completes, and returns nothing.
        /// </summary>
        public static void DOKill(this Transform t)
        {
            DOTween.Kill(t);
        }
    }
}
