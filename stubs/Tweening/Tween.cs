// Stand-in for the tween library's tween object, callbacks, eases and chain settings: a small working replacement.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, InQuad, OutQuad, OutCubic }
    public enum PathType { Linear }
    public enum PathMode { TopDown2D }

    // One running tween. Start runs on its first update (the start value is read there);
    // Apply gets the eased progress 0..1; Reached gets the raw progress (paths use it for waypoints).
    public class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly bool hasTarget;
        internal readonly float duration;
        internal Action start;
        internal Action<float> apply;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal double elapsed;
        internal bool started;
        internal bool done;

        internal Tween(UnityEngine.Object target, float duration, Action start, Action<float> apply)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
            this.start = start;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        internal void Step(float deltaTime, float unscaledDeltaTime)
        {
            if (hasTarget && target == null)
            {
                done = true;
                return;
            }
            if (!started)
            {
                started = true;
                if (start != null) start();
            }
            elapsed += independentUpdate ? unscaledDeltaTime : deltaTime;
            // A small allowance, so that frame steps adding up to the duration finish it despite rounding.
            float p = elapsed + 1e-6 >= duration ? 1f : (float)(elapsed / duration);
            if (p >= 1f) done = true;
            if (apply != null) apply(Eased(p));
            if (done && onComplete != null) onComplete();
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.OutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
                default: return 1f - (1f - p) * (1f - p);
            }
        }
    }

    public static class TweenSettings
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.onWaypointChange = action;
            return t;
        }
    }
}
