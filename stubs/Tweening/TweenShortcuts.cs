// Stand-in for the tween library's shortcuts on transforms, rect transforms, images and the camera.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut reads the target's value on the tween's first update, then on every update
    /// writes the blend from that value to the end value by the eased progress, rounding each axis
    /// when snapping is on.
    /// </summary>
    public static class TweenShortcuts
    {
        static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tween(target, duration, () => from = target.position, p =>
                target.position = new Vector3(
                    Snap(Lerp(from.x, endValue.x, p), snapping),
                    Snap(Lerp(from.y, endValue.y, p), snapping),
                    Snap(Lerp(from.z, endValue.z, p), snapping)));
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tween(target, duration, () => from = target.position.x, p =>
            {
                Vector3 v = target.position;
                target.position = new Vector3(Snap(Lerp(from, endValue, p), snapping), v.y, v.z);
            });
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tween(target, duration, () => from = target.position.y, p =>
            {
                Vector3 v = target.position;
                target.position = new Vector3(v.x, Snap(Lerp(from, endValue, p), snapping), v.z);
            });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = Vector3.one;
            return new Tween(target, duration, () => from = target.localScale, p =>
                target.localScale = new Vector3(
                    Lerp(from.x, endValue, p), Lerp(from.y, endValue, p), Lerp(from.z, endValue, p)));
        }

        public static Tween DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = 1f;
            return new Tween(target, duration, () => from = target.localScale.x, p =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(Lerp(from, endValue, p), s.y, s.z);
            });
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = Vector2.zero;
            return new Tween(target, duration, () => from = target.anchoredPosition, p =>
                target.anchoredPosition = new Vector2(
                    Snap(Lerp(from.x, endValue.x, p), snapping),
                    Snap(Lerp(from.y, endValue.y, p), snapping)));
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            float from = 1f;
            return new Tween(target, duration, () => from = target.color.a, p =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, Lerp(from, endValue, p));
            });
        }

        // Shakes the camera's position along strength, vibrato times over the duration, fading out;
        // randomness (degrees) turns each shake's direction about the view axis. The offset is added
        // on top of wherever the camera is, and removed at the end, so it ends where it was.
        public static Tween DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            // Seeded with vibrato, so a given vibrato gives the same turns on every run, unlike
            // the library, which draws them from Unity's random.
            System.Random random = new System.Random(vibrato);
            Vector3 last = Vector3.zero;
            int shake = -1;
            float angle = 0f;
            // Here vibrato is the number of shakes over the whole tween, whatever its duration;
            // the library scales its shake count by the duration.
            int count = Math.Max(1, vibrato);
            Tween tween = new Tween(target, duration, null, p =>
            {
                Vector3 offset = Vector3.zero;
                if (p < 1f)
                {
                    int k = (int)(p * count);
                    if (k != shake)
                    {
                        shake = k;
                        angle = (float)((random.NextDouble() * 2.0 - 1.0) * randomness * Math.PI / 180.0);
                    }
                    float wave = (float)Math.Sin(p * count * 2.0 * Math.PI) * (1f - p);
                    float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                    offset = new Vector3(
                        (strength.x * cos - strength.y * sin) * wave,
                        (strength.x * sin + strength.y * cos) * wave,
                        strength.z * wave);
                }
                Vector3 pos = target.transform.position;
                target.transform.position = new Vector3(
                    pos.x + offset.x - last.x, pos.y + offset.y - last.y, pos.z + offset.z - last.z);
                last = offset;
            });
            return tween.SetEase(Ease.Linear);
        }

        // Moves through the points in order, from where the transform is on the first update, at even
        // speed; OnWaypointChange(i) runs as it reaches path[i]. Only straight segments (PathType.Linear);
        // the mode and resolution change nothing here.
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Vector3[] points = (Vector3[])path.Clone();
            float[] reach = new float[points.Length];
            Vector3 from = Vector3.zero;
            float total = 0f;
            int reached = 0;
            Tween tween = null;
            tween = new Tween(target, duration, () =>
            {
                from = target.position;
                Vector3 a = from;
                for (int i = 0; i < points.Length; i++)
                {
                    total += Distance(a, points[i]);
                    reach[i] = total;
                    a = points[i];
                }
            }, p =>
            {
                if (points.Length == 0) return;
                float d = p >= 1f ? total : total * p;
                Vector3 a = from;
                float at = 0f;
                int seg = 0;
                while (seg < points.Length - 1 && reach[seg] < d)
                {
                    at = reach[seg];
                    a = points[seg];
                    seg++;
                }
                float len = reach[seg] - at;
                float f = len > 0f ? Math.Min(1f, (d - at) / len) : 1f;
                Vector3 b = points[seg];
                target.position = new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
                while (reached < points.Length && (reach[reached] <= d || p >= 1f))
                {
                    int i = reached++;
                    if (tween.onWaypointChange != null) tween.onWaypointChange(i);
                }
            });
            return tween;
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
    }
}
