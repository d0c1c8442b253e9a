// Stand-in for DOTween's tween types: a tween moves one value of its target from a start to an end
// value on the engine's frame clock, with a delay, an ease, loops, From, OnComplete and Kill.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        InBack,
        OutBack,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast
    }

    public abstract class Tween
    {
        // A step this close to the end counts as the end (float sums of 1/60 fall a bit short).
        const float Epsilon = 0.0001f;

        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal int bornFrame;
        internal bool active = true;

        float elapsed;
        bool started;

        // Reads the start value from the target when the delay is over.
        internal abstract void CaptureStart();

        // Sets the target to the value at progress p (0 = start, 1 = end; may lie outside 0..1).
        internal abstract void Evaluate(float p);

        // Advances the tween by dt seconds; at its end it sets the end value and calls OnComplete.
        internal void Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay - Epsilon)
            {
                return;
            }
            Start();
            float time = Math.Max(0f, elapsed - delay);
            if (duration <= 0f || (loops > 0 && time >= duration * loops - Epsilon))
            {
                Finish();
                return;
            }
            int cycle = (int)(time / duration);
            Evaluate(Progress(cycle, (time - cycle * duration) / duration));
        }

        internal void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete && target != null)
            {
                Start();
                Finish();
            }
            else
            {
                active = false;
            }
        }

        void Start()
        {
            if (!started)
            {
                started = true;
                CaptureStart();
            }
        }

        void Finish()
        {
            active = false;
            Evaluate(loops > 0 ? Progress(loops - 1, 1f) : Progress(0, 1f));
            if (onComplete != null)
            {
                try
                {
                    onComplete();
                }
                catch (Exception e)
                {
                    // Reported as an exception in an Update would be; the other tweens go on.
                    EngineHost.ReportException(e);
                }
            }
        }

        float Progress(int cycle, float t)
        {
            switch (loopType)
            {
                case LoopType.Yoyo:
                    return EaseValue(cycle % 2 == 1 ? 1f - t : t);
                case LoopType.Incremental:
                    return cycle + EaseValue(t);
                default:
                    return EaseValue(t);
            }
        }

        float EaseValue(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    const float s2 = s * 1.525f;
                    t *= 2f;
                    if (t < 1f)
                    {
                        return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    }
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                default:
                    // OutQuad, DOTween's default ease.
                    return t * (2f - t);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        // From(): the target jumps to the given value now and tweens back to where it was.
        internal abstract void ApplyFrom();
    }

    // A tween of one value of type T, read and written through a getter and a setter.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start;
        T end;
        bool isFrom;

        internal TweenerCore(Func<T> getter, Action<T> setter, T end, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.lerp = lerp;
        }

        internal override void CaptureStart()
        {
            if (!isFrom)
            {
                start = getter();
            }
        }

        internal override void Evaluate(float p)
        {
            setter(lerp(start, end, p));
        }

        internal override void ApplyFrom()
        {
            if (isFrom || target == null)
            {
                return;
            }
            isFrom = true;
            start = end;
            end = getter();
            setter(start);
        }
    }
}
