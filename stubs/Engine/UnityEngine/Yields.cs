// Stand-in for the Unity engine's yield instructions: YieldInstruction, Coroutine (also the
// scheduler's record of a running coroutine), WaitForSeconds (game clock), WaitForEndOfFrame,
// CustomYieldInstruction (an IEnumerator that waits while keepWaiting), AsyncOperation and
// AssetBundleRequest.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            EndOfFrame,
            Coroutine,
            Async
        }

        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int resumeFrame;
        internal object waitTarget;
        internal int lastStepFrame = -1;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private volatile bool done;

        public bool isDone { get { return done; } }

        public float progress { get { return done ? 1f : 0f; } }

        internal void Complete()
        {
            done = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object loaded;

        internal AssetBundleRequest(Object asset)
        {
            loaded = asset;
            Complete();
        }

        public Object asset { get { return loaded; } }

    }
}
