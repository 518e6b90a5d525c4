// Stand-in for DOTween (DG.Tweening): tweens driven by StandIn.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();
    /// <summary>
    /// DOTween's LoopType also has Incremental, which is absent here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// DOTween has many more eases; here only three exist, and Set leaves the progress unchanged
    /// for Linear.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutQuad }

    public class Tween {
        internal float elapsed, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;

        internal virtual void Apply(float t) { }

        internal virtual bool Dead() {
            return !ReferenceEquals(target, null) && target == null;
        }

        internal void Set(float p) {
            if (ease == Ease.InOutSine) p = 0.5f - 0.5f * (float)Math.Cos(Math.PI * p);
            if (ease == Ease.OutQuad) p = p * (2 - p);
            Apply(p);
        }

        internal bool Advance(float dt) {
            elapsed += dt;
            int n = Math.Max(loops, 1);
            bool done = duration <= 0 || (loops >= 0 && elapsed >= duration * n);
            float p = 1;
            if (done) {
                if (loopType == LoopType.Yoyo && n % 2 == 0) p = 0;
            } else {
                int cycle = (int)(elapsed / duration);
                p = elapsed / duration - cycle;
                if (loopType == LoopType.Yoyo && cycle % 2 == 1) p = 1 - p;
            }
            Set(p);
            if (done && onComplete != null) {
                try {
                    onComplete();
                } catch (Exception e) {
                    Debug.Log("DOTween safe mode: callback error: " + e.Message);
                }
            }
            return !done;
        }
    }

    public class Tweener : Tween { }

    internal class TweenerCore<T> : Tweener {
        internal Func<T> getter;
        internal Action<T> setter;
        internal Func<T, T, float, T> lerp;
        internal T from, to;
        bool started;

        internal override void Apply(float t) {
            if (!started) from = getter();
            started = true;
            setter(lerp(from, to, t));
        }
    }

    public class Sequence : Tween {
        List<Tween> tweens = new List<Tween>();
        int cur;

        public Sequence Append(Tween t) {
            DOTween.tweens.Remove(t);
            tweens.Add(t);
            duration += t.duration;
            return this;
        }

        internal override bool Dead() {
            foreach (Tween t in tweens) {
                if (t.Dead()) return true;
            }
            return false;
        }

        internal override void Apply(float p) {
            if (tweens.Count == 0) return;
            float time = p * duration, start = 0;
            int i = 0;
            for (; i < tweens.Count - 1 && time >= start + tweens[i].duration; i++) start += tweens[i].duration;
            for (; cur < i; cur++) tweens[cur].Set(1);
            for (; cur > i; cur--) tweens[cur].Set(0);
            float d = tweens[i].duration;
            tweens[i].Set(d > 0 ? Math.Min((time - start) / d, 1) : 1);
        }
    }

    public static class DOTween {
        internal static List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() {
            return Add(new Sequence { ease = Ease.Linear }, null, 0);
        }

        internal static T Add<T>(T t, UnityEngine.Object target, float duration) where T : Tween {
            t.target = target;
            t.duration = duration;
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt) {
            foreach (Tween t in tweens.ToArray()) {
                if (tweens.Contains(t) && (t.Dead() || !t.Advance(dt))) tweens.Remove(t);
            }
        }

        internal static void Clear() {
            tweens.Clear();
        }
    }

    public static class DOVirtual {
        /// <summary>
        /// DOTween's DelayedCall also takes an ignoreTimeScale flag, true by default. Here there is
        /// none, and the delay counts only the time Tick is given.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback) {
            return DOTween.Add(new Tween { onComplete = callback }, null, delay);
        }
    }

    public static class TweenSettingsExtensions {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions {
        static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T to, float duration, Func<T, T, float, T> lerp) {
            return DOTween.Add(new TweenerCore<T> { getter = getter, setter = setter, to = to, lerp = lerp }, target, duration);
        }

        static Tweener DOLocalMove(Transform target, bool y, float to, float duration) {
            return To(target, () => y ? target.localPosition.y : target.localPosition.x, v => {
                Vector3 p = target.localPosition;
                if (y) p.y = v; else p.x = v;
                target.localPosition = p;
            }, to, duration, (a, b, t) => a + (b - a) * t);
        }

        /// <summary>
        /// DOTween's DOLocalMoveX and DOLocalMoveY also take an optional snapping flag, which this
        /// stub lacks.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float to, float duration) {
            return DOLocalMove(target, false, to, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float to, float duration) {
            return DOLocalMove(target, true, to, duration);
        }

        public static Tweener DOColor(this Light target, Color to, float duration) {
            return To(target, () => target.color, c => target.color = c, to, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Material target, Color to, float duration) {
            return To(target, () => target.color, c => target.color = c, to, duration, Color.Lerp);
        }
    }
}
