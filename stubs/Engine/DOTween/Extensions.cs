// Stand-in for DOTween's extension methods: the settings chain (OnComplete, SetDelay, SetEase,
// SetLoops, From), Kill, DOKill, and the shortcuts that tween a Transform, RectTransform, CanvasGroup or Image.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
            {
                t.delay = delay;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
            }
            return t;
        }

        // loops: how many times to play; -1 plays forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.SetLoops(loops);
                t.loopType = loopType;
            }
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            if (t != null)
            {
                t.ApplyFrom();
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween; with complete, it first jumps to its end and calls OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.Kill(complete);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp.V3);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration, Lerp.F);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration, Lerp.F1(snapping));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, Lerp.F1(snapping));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Lerp.Angles);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, Lerp.Angles);
        }

        // Shakes the local position around where it was, in the x-y plane, and ends back there.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // vibrato and randomness are ignored in this stub, which jumps to a fresh random point
            // on a circle every frame; DOTween uses vibrato for how many shakes play and
            // randomness for how far each direction may stray.
            System.Random random = new System.Random();
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration, (origin, unused, p) =>
            {
                if (p >= 1f)
                {
                    return origin;
                }
                double angle = random.NextDouble() * 2.0 * Math.PI;
                float size = strength * (fadeOut ? 1f - p : 1f);
                Vector3 v = new Vector3(origin.x + size * (float)Math.Cos(angle), origin.y + size * (float)Math.Sin(angle), origin.z);
                return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), v.z) : v;
            });
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp.V2(snapping));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, a => target.alpha = a, endValue, duration, Lerp.F);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Lerp.C);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, Lerp.F);
        }
    }

    // Unclamped interpolation (eases such as OutBack overshoot past 1).
    internal static class Lerp
    {
        internal static float F(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        internal static Func<float, float, float, float> F1(bool snapping)
        {
            return (a, b, p) => snapping ? (float)Math.Round(F(a, b, p)) : F(a, b, p);
        }

        internal static Func<Vector2, Vector2, float, Vector2> V2(bool snapping)
        {
            return (a, b, p) =>
            {
                Vector2 v = new Vector2(F(a.x, b.x, p), F(a.y, b.y, p));
                return snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
            };
        }

        internal static Vector3 V3(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(F(a.x, b.x, p), F(a.y, b.y, p), F(a.z, b.z, p));
        }

        internal static Color C(Color a, Color b, float p)
        {
            return new Color(F(a.r, b.r, p), F(a.g, b.g, p), F(a.b, b.b, p), F(a.a, b.a, p));
        }

        // Euler angles turn the short way round (RotateMode.Fast).
        internal static Vector3 Angles(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + Delta(a.x, b.x) * p, a.y + Delta(a.y, b.y) * p, a.z + Delta(a.z, b.z) * p);
        }

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
