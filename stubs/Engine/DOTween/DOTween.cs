// Stand-in for DOTween's static entry point: keeps the running tweens and steps them once per frame
// from a hidden driver MonoBehaviour on a DontDestroyOnLoad GameObject, made on first use (and made
// again if it was destroyed). A tween whose target was destroyed is dropped quietly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenDriver driver;

        public static void Init()
        {
            EnsureDriver();
        }

        // Starts a tween of one value; it moves from the next frame on.
        internal static TweenerCore<T> To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            EnsureDriver();
            TweenerCore<T> tween = new TweenerCore<T>(getter, setter, endValue, lerp);
            tween.target = target;
            tween.duration = duration;
            // Made between frames (by a test), it belongs to the frame just run.
            tween.bornFrame = EngineHost.InFrame ? Time.frameCount : Time.frameCount - 1;
            tweens.Add(tween);
            return tween;
        }

        // Stops every running tween of the target; with complete, each first jumps to its end.
        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && tween.target == target)
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        internal static void StepAll(float deltaTime)
        {
            int frame = Time.frameCount;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || tween.bornFrame >= frame)
                {
                    continue;
                }
                if (tween.target == null)
                {
                    tween.active = false;
                    continue;
                }
                try
                {
                    tween.Step(deltaTime);
                }
                catch (Exception)
                {
                    // The target went away under the tween: kill it quietly.
                    tween.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        static void EnsureDriver()
        {
            if (driver != null)
            {
                return;
            }
            // Tweens left from before the old driver was destroyed belong to a world that is gone.
            tweens.Clear();
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<DOTweenDriver>();
        }
    }

    // Hidden driver: steps every tween on the engine's frame clock.
    internal sealed class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.StepAll(Time.deltaTime);
        }
    }
}
