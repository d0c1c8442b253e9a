// Part of the Unity engine stand-in: the harness the start and the tests drive. It owns the live scene
// (objects, behaviours), the frame loop with its game clock (1/60 s a frame), the lifecycle messages,
// coroutines, invokes, deferred destroys, scene loads, and the log and exception records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame counts as exactly 1/60 s of game time, however long it really took; in Unity
        /// the frame time follows real elapsed time, so waits and invokes here land on fixed frame
        /// counts (0.5 s is always 30 frames).
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public int dueFrame;
            public int repeatFrames;
            public bool cancelled;
        }

        private sealed class LoadEntry
        {
            public AsyncOperation op;
            public int index;
            public bool additive;
        }

        private static readonly List<GameObject> liveObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, int>> destroyQueue = new List<KeyValuePair<Object, int>>();
        private static readonly List<LoadEntry> loadQueue = new List<LoadEntry>();
        private static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        private static readonly List<Exception> exceptions = new List<Exception>();
        private static readonly List<string> log = new List<string>();

        private static int frameCount;
        private static bool inFrame;
        private static bool inEndOfFrame;
        private static int pendingIO;
        private static string resourcesRoot;
        private static string dataDir;

        public static string ResourcesRoot
        {
            get { return resourcesRoot ?? (resourcesRoot = Resources.FindDefaultRoot()); }
            set
            {
                resourcesRoot = value;
                Resources.ClearCache();
            }
        }

        // The folder behind Application.persistentDataPath; setting it reloads PlayerPrefs from there.
        public static string DataDir
        {
            get
            {
                if (dataDir == null)
                {
                    string fromEnv = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    dataDir = string.IsNullOrEmpty(fromEnv) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data") : fromEnv;
                }
                return dataDir;
            }
            set
            {
                dataDir = value;
                PlayerPrefs.Reload();
            }
        }

        public static int FrameCount { get { return frameCount; } }

        public static List<Exception> Exceptions { get { return exceptions; } }

        public static List<string> Log { get { return log; } }

        public static void RegisterScene(int index, Action builder)
        {
            sceneBuilders[index] = builder;
        }

        // Loads now, like a non-additive LoadLevel: drops the roots not kept, then runs the builder.
        public static void LoadScene(int index)
        {
            LoadNow(index, false);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                RunFrame();
            }
            return condition();
        }

        public static void RunFrame()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("RunFrame called from inside a frame");
            }
            inFrame = true;
            try
            {
                ProcessLoads();
                ProcessStarts();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (CanUpdate(mb))
                    {
                        Messages.Call(mb, "Update");
                    }
                }
                ProcessInvokes();
                ProcessCoroutines(false);
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (CanUpdate(mb))
                    {
                        Messages.Call(mb, "LateUpdate");
                    }
                }
                inEndOfFrame = true;
                ProcessCoroutines(true);
                // Zero-delay destroys land only here, after the end-of-frame coroutines have run;
                // in Unity a pending Destroy completes after the update loop but before rendering,
                // so before any WaitForEndOfFrame code resumes.
                ProcessDestroys();
            }
            finally
            {
                inEndOfFrame = false;
                inFrame = false;
                frameCount++;
            }
            if (Volatile.Read(ref pendingIO) > 0)
            {
                Thread.Sleep(1);
            }
        }

        // OnApplicationPause(paused) on every live behaviour of an active object.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awakened && mb.gameObject.activeInHierarchy)
                {
                    var m = Messages.Find(mb.GetType(), "OnApplicationPause", 1);
                    if (m != null)
                    {
                        Messages.Invoke(mb, m, new object[] { paused });
                    }
                }
            }
        }

        public static void BeginIO()
        {
            Interlocked.Increment(ref pendingIO);
        }

        public static void EndIO()
        {
            Interlocked.Decrement(ref pendingIO);
        }

        internal static bool InFrame { get { return inFrame; } }

        internal static void AddLog(string line)
        {
            lock (log)
            {
                log.Add(line);
            }
            Console.WriteLine(line);
        }

        internal static void ReportException(Exception ex)
        {
            lock (exceptions)
            {
                exceptions.Add(ex);
            }
            Debug.LogException(ex);
        }

        // ---- the live scene ----

        internal static void RegisterLive(GameObject go)
        {
            liveObjects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in liveObjects)
            {
                if (!go.destroyed && go.transform.parentInternal == null)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        internal static int RootIndex(GameObject go)
        {
            return Roots().IndexOf(go);
        }

        internal static IEnumerable<GameObject> LiveObjectsDepthFirst()
        {
            foreach (GameObject root in Roots())
            {
                foreach (GameObject go in Subtree(root))
                {
                    if (!go.destroyed)
                    {
                        yield return go;
                    }
                }
            }
        }

        // The object and all its descendants, parents before children.
        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray())
            {
                AddSubtree(child, list);
            }
        }

        // ---- lifecycle ----

        // Brings every behaviour under go in line with its active/enabled state (Awake, OnEnable,
        // OnDisable; coroutines stop when an object is deactivated).
        internal static void SyncHierarchy(GameObject go)
        {
            if (go == null || !go.live || go.destroyed)
            {
                return;
            }
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        SyncBehaviour(mb);
                    }
                }
            }
        }

        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || go == null || !go.live)
            {
                return;
            }
            if (!mb.awakened && go.activeInHierarchy)
            {
                mb.awakened = true;
                Messages.Call(mb, "Awake");
                if (mb.destroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool shouldRun = active && mb.enabled && mb.awakened;
            if (shouldRun && !mb.running)
            {
                mb.running = true;
                if (!mb.started && !mb.startQueued)
                {
                    mb.startQueued = true;
                    pendingStart.Add(mb);
                }
                Messages.Call(mb, "OnEnable");
            }
            else if (!shouldRun && mb.running)
            {
                mb.running = false;
                Messages.Call(mb, "OnDisable");
            }
            if (!active)
            {
                StopCoroutines(mb, c => true);
            }
        }

        private static bool CanUpdate(MonoBehaviour mb)
        {
            return mb.running && mb.started && !mb.destroyed && !mb.destroyPending;
        }

        private static void ProcessStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.started || !mb.running || mb.destroyed || mb.destroyPending)
                    {
                        continue;
                    }
                    mb.started = true;
                    if (Messages.Call(mb, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine, "Start");
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            int frames = delay > 0f ? FramesFor(delay) : 0;
            if (frames == 0)
            {
                obj.destroyPending = true;
                if (obj is GameObject go)
                {
                    foreach (GameObject g in Subtree(go))
                    {
                        g.destroyPending = true;
                        foreach (Component c in g.components)
                        {
                            c.destroyPending = true;
                        }
                    }
                }
            }
            destroyQueue.Add(new KeyValuePair<Object, int>(obj, frameCount + frames));
        }

        private static void ProcessDestroys()
        {
            List<KeyValuePair<Object, int>> due = destroyQueue.FindAll(e => e.Value <= frameCount);
            destroyQueue.RemoveAll(e => e.Value <= frameCount);
            foreach (var entry in due)
            {
                DestroyNow(entry.Key);
            }
            liveObjects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = Subtree(go);
            if (go.live)
            {
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.running && !mb.destroyed)
                        {
                            mb.running = false;
                            Messages.Call(mb, "OnDisable");
                        }
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        EndBehaviour(mb);
                    }
                }
            }
            Transform t = go.transform;
            if (t.parentInternal != null)
            {
                t.parentInternal.children.Remove(t);
                t.parentInternal = null;
            }
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                if (mb.running)
                {
                    mb.running = false;
                    Messages.Call(mb, "OnDisable");
                }
                EndBehaviour(mb);
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        private static void EndBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
            if (mb.awakened && mb.gameObject.live)
            {
                mb.awakened = false;
                Messages.Call(mb, "OnDestroy");
            }
        }

        // ---- scene loads ----

        internal static AsyncOperation QueueLoad(int index, bool additive)
        {
            LoadEntry entry = new LoadEntry { op = new AsyncOperation(), index = index, additive = additive };
            loadQueue.Add(entry);
            return entry.op;
        }

        private static void ProcessLoads()
        {
            LoadEntry[] batch = loadQueue.ToArray();
            loadQueue.Clear();
            foreach (LoadEntry entry in batch)
            {
                LoadNow(entry.index, entry.additive);
                entry.op.Complete();
                // As in Unity, code after `yield return` of the load runs once the new scene is
                // awake and before its Start calls.
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (CanResume(co) && co.wait == Coroutine.Wait.Async && co.waitTarget == entry.op)
                    {
                        Step(co);
                    }
                }
            }
        }

        internal static void LoadNow(int index, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject root in Roots())
                {
                    if (!root.dontDestroyOnLoad && !root.destroyed)
                    {
                        DestroyNow(root);
                    }
                }
                Application.loadedLevel = index;
            }
            Debug.Log("[Engine] " + (additive ? "additive " : "") + "scene " + index);
            Action builder;
            if (!sceneBuilders.TryGetValue(index, out builder))
            {
                // A missing builder only logs a warning, and for a non-additive load the old roots
                // are already destroyed and loadedLevel already changed; Unity logs an error for
                // an index not in the build and leaves the current scene as it was.
                Debug.LogWarning("No scene builder registered for scene index " + index);
                return;
            }
            try
            {
                builder();
            }
            catch (Exception ex)
            {
                ReportException(ex);
            }
        }

        // ---- the clock ----

        // Whole frames for a span of game time (at least one).
        internal static int FramesFor(float seconds)
        {
            return Math.Max(1, (int)Math.Ceiling(seconds * 60.0 - 1e-3));
        }

        // The first frame a "next frame" wait may resume in.
        private static int NextFrame()
        {
            return inFrame ? frameCount + 1 : frameCount;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.destroyed || !owner.gameObject.live || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Add(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
            {
                if (!co.done && ReferenceEquals(co.owner, owner) && match(co))
                {
                    co.done = true;
                }
            }
        }

        private static void Step(Coroutine co)
        {
            co.lastStepFrame = inFrame ? frameCount : -1;
            while (true)
            {
                IEnumerator top = co.stack[co.stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    ReportException(ex);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.RemoveAt(co.stack.Count - 1);
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Add(nested);
                    continue;
                }
                SetWait(co, y);
                return;
            }
        }

        private static void SetWait(Coroutine co, object y)
        {
            co.waitTarget = y;
            if (y is WaitForSeconds ws)
            {
                co.wait = Coroutine.Wait.Frame;
                co.resumeFrame = ws.seconds > 0f ? frameCount + FramesFor(ws.seconds) : NextFrame();
            }
            else if (y is WaitForEndOfFrame)
            {
                co.wait = Coroutine.Wait.EndOfFrame;
                co.resumeFrame = inFrame && inEndOfFrame ? frameCount + 1 : frameCount;
            }
            else if (y is Coroutine other && !other.done)
            {
                co.wait = Coroutine.Wait.Coroutine;
            }
            else if (y is AsyncOperation)
            {
                co.wait = Coroutine.Wait.Async;
            }
            else
            {
                co.wait = Coroutine.Wait.Frame;
                co.resumeFrame = NextFrame();
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (Coroutine waiter in coroutines.ToArray())
            {
                if (!waiter.done && waiter.wait == Coroutine.Wait.Coroutine && ReferenceEquals(waiter.waitTarget, co) && CanResume(waiter))
                {
                    Step(waiter);
                }
            }
        }

        private static bool CanResume(Coroutine co)
        {
            MonoBehaviour mb = co.owner;
            return !co.done && !mb.destroyed && !mb.destroyPending && mb.gameObject.activeInHierarchy;
        }

        private static void ProcessCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!CanResume(co))
                {
                    continue;
                }
                bool ready;
                if (endOfFrame)
                {
                    ready = co.wait == Coroutine.Wait.EndOfFrame && co.resumeFrame <= frameCount;
                }
                else if (co.lastStepFrame == frameCount)
                {
                    ready = false;
                }
                else
                {
                    switch (co.wait)
                    {
                        case Coroutine.Wait.Frame:
                            ready = co.resumeFrame <= frameCount;
                            break;
                        case Coroutine.Wait.Coroutine:
                            ready = ((Coroutine)co.waitTarget).done;
                            break;
                        case Coroutine.Wait.Async:
                            ready = ((AsyncOperation)co.waitTarget).isDone;
                            break;
                        default:
                            ready = false;
                            break;
                    }
                }
                if (ready)
                {
                    Step(co);
                }
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            int delay = time > 0f ? FramesFor(time) : (inFrame ? 1 : 0);
            invokes.Add(new InvokeEntry
            {
                owner = owner,
                method = method,
                dueFrame = frameCount + delay,
                repeatFrames = repeatRate < 0f ? -1 : FramesFor(repeatRate)
            });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(e => !e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        private static void ProcessInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.dueFrame > frameCount)
                {
                    continue;
                }
                if (e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.repeatFrames < 0)
                {
                    e.cancelled = true;
                }
                else
                {
                    e.dueFrame += e.repeatFrames;
                }
                var m = Messages.Find(e.owner.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Messages.Invoke(e.owner, m, null);
            }
        }
    }
}
