// Stand-in for DOTween's shortcut extension methods (Demigiant): only the ones the game's scripts call.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut hands a Tweener two closures that share captured locals. The first reads the
    /// current value and works out the end value, which is start plus endValue when the tween is
    /// relative. The second writes the value for eased progress f. Only position, rotation, scale,
    /// UI alpha and colour shortcuts are provided.
    /// </summary>
    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float f) { return a + (b - a) * f; }

        // ---- Transform: position ----

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 a = default, b = default;
            return new Tweener(t, duration, rel => { a = t.position; b = rel ? a + endValue : endValue; },
                f => t.position = Vector3.LerpUnclamped(a, b, f));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            float a = 0, b = 0;
            return new Tweener(t, duration, rel => { a = t.position.y; b = rel ? a + endValue : endValue; },
                f => { Vector3 p = t.position; p.y = Lerp(a, b, f); t.position = p; });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 a = default, b = default;
            return new Tweener(t, duration, rel => { a = t.localPosition; b = rel ? a + endValue : endValue; },
                f => t.localPosition = Vector3.LerpUnclamped(a, b, f));
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            float a = 0, b = 0;
            return new Tweener(t, duration, rel => { a = t.localPosition.x; b = rel ? a + endValue : endValue; },
                f => { Vector3 p = t.localPosition; p.x = Lerp(a, b, f); t.localPosition = p; });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float a = 0, b = 0;
            return new Tweener(t, duration, rel => { a = t.localPosition.y; b = rel ? a + endValue : endValue; },
                f => { Vector3 p = t.localPosition; p.y = Lerp(a, b, f); t.localPosition = p; });
        }

        // Moves to the end (relative: start + endValue) with numJumps parabolic hops jumpPower high.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 a = default, b = default;
            return new Tweener(t, duration, rel => { a = t.position; b = rel ? a + endValue : endValue; },
                f => t.position = Jump(a, b, jumpPower, numJumps, f));
        }

        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 a = default, b = default;
            return new Tweener(t, duration, rel => { a = t.localPosition; b = rel ? a + endValue : endValue; },
                f => t.localPosition = Jump(a, b, jumpPower, numJumps, f));
        }

        static Vector3 Jump(Vector3 a, Vector3 b, float power, int jumps, float f)
        {
            Vector3 p = Vector3.LerpUnclamped(a, b, f);
            float k = Math.Clamp(f, 0, 1) * Math.Max(jumps, 1);
            k -= MathF.Floor(k);
            p.y += power * 4 * k * (1 - k);
            return p;
        }

        // Follows the points from the current position at constant speed, straight between points
        // (CatmullRom is approximated the same way); relative: points are offsets from the start.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            Vector3[] pts = null;
            float[] acc = null;
            return new Tweener(t, duration, rel =>
            {
                pts = new Vector3[path.Length + 1];
                acc = new float[pts.Length];
                pts[0] = t.position;
                for (int i = 0; i < path.Length; i++)
                {
                    pts[i + 1] = rel ? pts[0] + path[i] : path[i];
                    acc[i + 1] = acc[i] + Vector3.Distance(pts[i], pts[i + 1]);
                }
            }, f =>
            {
                int n = pts.Length - 1;
                float d = Math.Clamp(f, 0, 1) * acc[n];
                int i = 0;
                while (i < n - 1 && acc[i + 1] < d) i++;
                float seg = n > 0 ? acc[i + 1] - acc[i] : 0;
                t.position = seg > 0 ? Vector3.LerpUnclamped(pts[i], pts[i + 1], (d - acc[i]) / seg) : pts[Math.Min(i + 1, n)];
            });
        }

        // Shakes in the x/y plane through `vibrato` random offsets up to strength (fading out if
        // asked) and returns to the start.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 a = default;
            Vector2[] offs = null;
            // The randomness argument is never read in this stub. DOTween uses it to vary the
            // direction of each shake step.
            Tweener tw = new Tweener(t, duration, rel =>
            {
                a = t.position;
                int n = Math.Max(vibrato, 2);
                offs = new Vector2[n + 1];
                for (int i = 1; i < n; i++)
                    offs[i] = UnityEngine.Random.insideUnitCircle * (strength * (fadeOut ? 1 - (float)i / n : 1));
            }, f =>
            {
                int n = offs.Length - 1;
                float x = Math.Clamp(f, 0, 1) * n;
                int i = Math.Min((int)x, n - 1);
                Vector2 o = Vector2.LerpUnclamped(offs[i], offs[i + 1], x - i);
                Vector3 p = a + new Vector3(o.x, o.y, 0);
                if (snapping) p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
                t.position = f >= 1 ? a : p;
            });
            return tw.SetEase(Ease.Linear);
        }

        // ---- Transform: rotation and scale ----

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 a = default, b = default;
            bool local = mode == RotateMode.LocalAxisAdd;
            return new Tweener(t, duration, rel =>
            {
                a = local ? t.localEulerAngles : t.eulerAngles;
                b = rel || mode == RotateMode.WorldAxisAdd || local ? a + endValue : endValue;
                if (mode == RotateMode.Fast)
                    b = new Vector3(Near(a.x, b.x), Near(a.y, b.y), Near(a.z, b.z));
            }, f =>
            {
                Vector3 e = Vector3.LerpUnclamped(a, b, f);
                if (local) t.localEulerAngles = e; else t.eulerAngles = e;
            });
        }

        // The angle equal to `to` (mod 360) nearest to `from`.
        static float Near(float from, float to)
        {
            float d = ((to - from) % 360 + 540) % 360 - 180;
            return from + d;
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 a = default, b = default;
            return new Tweener(t, duration, rel => { a = t.localScale; b = rel ? a + endValue : endValue; },
                f => t.localScale = Vector3.LerpUnclamped(a, b, f));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Swings the scale toward start + punch and back `vibrato` half-times, decaying, ending at
        // the start scale; elasticity scales the swings past the start.
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 a = default;
            Tweener tw = new Tweener(t, duration, rel => a = t.localScale, f =>
            {
                if (f >= 1) { t.localScale = a; return; }
                float s = MathF.Sin(f * MathF.PI * Math.Max(vibrato, 1));
                if (s < 0) s *= elasticity;
                t.localScale = a + punch * (s * (1 - f));
            });
            return tw.SetEase(Ease.Linear);
        }

        // ---- UI ----

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            float a = 0, b = 0;
            return new Tweener(g, duration, rel => { a = g.color.a; b = rel ? a + endValue : endValue; },
                f => { Color c = g.color; c.a = Lerp(a, b, f); g.color = c; });
        }

        // Adds its change to the color rather than setting it, so other color changes blend with it.
        public static Tweener DOBlendableColor(this Graphic g, Color endValue, float duration)
        {
            Color delta = default, applied = default;
            return new Tweener(g, duration, rel =>
            {
                Color c = g.color;
                delta = rel ? endValue : new Color(endValue.r - c.r, endValue.g - c.g, endValue.b - c.b, endValue.a - c.a);
                applied = new Color(0, 0, 0, 0);
            }, f =>
            {
                Color c = g.color, now = new Color(delta.r * f, delta.g * f, delta.b * f, delta.a * f);
                g.color = new Color(c.r + now.r - applied.r, c.g + now.g - applied.g, c.b + now.b - applied.b, c.a + now.a - applied.a);
                applied = now;
            });
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            float a = 0, b = 0;
            return new Tweener(g, duration, rel => { a = g.alpha; b = rel ? a + endValue : endValue; },
                f => g.alpha = Lerp(a, b, f));
        }
    }
}
