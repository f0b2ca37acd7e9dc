// Stand-in for UnityEngine (not the real engine): Engine, the frame loop that plays Unity's part; it has no Unity counterpart.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Phase { None, Start, Update, Coroutines, LateUpdate, EndOfFrame, Destroy }

        sealed class PendingDestroy
        {
            public Object Target;
            public double Time;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Time;
            public float Rate;
            public int Frame;
        }

        const float DefaultFrameTime = 1f / 30f;

        static int s_FrameCount;
        internal static Phase s_Phase;
        internal static int s_AssetMode;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        public static float FrameTime { get; set; } = DefaultFrameTime;

        public static int FrameCount
        {
            get { return s_FrameCount; }
        }

        /// <summary>
        /// A frame here runs pending scene loads, Start, Update, Invoke and coroutine resumption,
        /// LateUpdate, end-of-frame coroutines and destruction; there is no FixedUpdate or physics
        /// step, which Unity runs before Update.
        /// </summary>
        public static void Frame()
        {
            s_FrameCount++;
            try
            {
                SceneManager.ProcessPendingLoads();
                Compact();

                s_Phase = Phase.Start;
                MonoBehaviour[] starting = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in starting)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    if (Messages.Call(mb, "Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }

                s_Phase = Phase.Update;
                CallOnStarted("Update");

                s_Phase = Phase.Coroutines;
                RunInvokes();
                foreach (Coroutine c in s_Coroutines.ToArray())
                {
                    if (!c.m_Done && c.CheckOwner() && c.IsReady(s_FrameCount, false))
                    {
                        c.Step();
                    }
                }

                s_Phase = Phase.LateUpdate;
                CallOnStarted("LateUpdate");

                s_Phase = Phase.EndOfFrame;
                foreach (Coroutine c in s_Coroutines.ToArray())
                {
                    if (!c.m_Done && c.CheckOwner() && c.IsReady(s_FrameCount, true))
                    {
                        c.Step();
                    }
                }

                // Destroy requests are carried out only here, after LateUpdate and the
                // end-of-frame coroutines; Unity completes them after the Update loop and before
                // rendering, so ahead of WaitForEndOfFrame, whereas here end-of-frame coroutines
                // still find those objects alive.
                s_Phase = Phase.Destroy;
                RunDestroys();
            }
            finally
            {
                s_Phase = Phase.None;
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
            // Each frame moves the clock on by the same FrameTime, while Unity's frame time
            // follows the real time each frame takes.
            Time.Advance(FrameTime);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        public static bool RunUntil(Func<bool> done, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                {
                    return true;
                }
                Frame();
            }
            return done();
        }

        public static void Reset()
        {
            // A second pass takes what an OnDestroy made (a singleton asked for again).
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (go.IsLive && ReferenceEquals(go.m_Transform.m_Parent, null))
                    {
                        go.DestroyNow();
                    }
                }
            }
            foreach (Coroutine c in s_Coroutines)
            {
                c.m_Done = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            s_FrameCount = 0;
            s_AssetMode = 0;
            s_Phase = Phase.None;
            FrameTime = DefaultFrameTime;
            Time.ResetClock();
            PlayerPrefs.ResetMemory();
            SceneManager.ResetState();
            Resources.ResetState();
            Application.ResetState();
            Screen.ResetState();
        }

        public static void SendApplicationMessage(string name, object arg)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken)
                {
                    continue;
                }
                System.Reflection.MethodInfo mi = Messages.FindForValue(mb.GetType(), name, arg);
                if (mi != null)
                {
                    Messages.Invoke(mb, mi, arg);
                }
            }
        }

        static void CallOnStarted(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled && Messages.Find(mb.GetType(), message, 0) != null)
                {
                    Messages.Call(mb, message);
                }
            }
        }

        static void Compact()
        {
            s_Objects.RemoveAll(go => !go.IsLive);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed || ReferenceEquals(mb.m_GameObject, null) || mb.m_GameObject.m_IsAsset);
        }

        // ---- objects ----

        internal static void RegisterObject(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_Objects.Count; i++)
            {
                GameObject go = s_Objects[i];
                if (go.IsLive)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindLiveObjects(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.IsAlive && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // Makes a freshly built hierarchy (a clone) part of the live scene and wakes it if active.
        internal static void GoLive(GameObject root)
        {
            foreach (GameObject go in GameObject.Walk(root, true))
            {
                go.m_IsAsset = false;
                s_Objects.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        s_Behaviours.Add(mb);
                    }
                }
            }
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            GameObject go = c.m_GameObject;
            if (mb == null || !go.IsLive)
            {
                return;
            }
            s_Behaviours.Add(mb);
            if (go.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (!go.IsLive)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                Activate(go);
            }
            else if (!now && wasActive)
            {
                Deactivate(go);
            }
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (ReferenceEquals(go, null) || !go.IsLive || mb.m_Destroyed || !mb.m_Awoken || !go.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Messages.Call(mb, "OnEnable");
                QueueStart(mb);
            }
            else if (!mb.m_Enabled && mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                Messages.Call(mb, "OnEnable");
                QueueStart(mb);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && child.m_GameObject.activeInHierarchy)
                {
                    Activate(child.m_GameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (mb.m_EnableCalled)
                    {
                        mb.m_EnableCalled = false;
                        Messages.Call(mb, "OnDisable");
                    }
                    StopCoroutinesOf(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Deactivate(child.m_GameObject);
                }
            }
        }

        static void QueueStart(MonoBehaviour mb)
        {
            if (!mb.m_Started && !mb.m_StartQueued)
            {
                mb.m_StartQueued = true;
                s_PendingStart.Add(mb);
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new PendingDestroy { Target = obj, Time = Time.s_Time + Math.Max(0f, delay) });
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<PendingDestroy> due = s_PendingDestroy.FindAll(p => p.Time <= Time.s_Time + 1e-6);
                if (due.Count == 0)
                {
                    return;
                }
                s_PendingDestroy.RemoveAll(p => due.Contains(p));
                foreach (PendingDestroy p in due)
                {
                    if (p.Target.IsAlive)
                    {
                        p.Target.DestroyNow();
                    }
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || go.m_Dying)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>(GameObject.Walk(go, true));
            foreach (GameObject g in all)
            {
                g.m_Dying = true;
            }
            if (!go.m_IsAsset)
            {
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_EnableCalled)
                        {
                            mb.m_EnableCalled = false;
                            Messages.Call(mb, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            StopCoroutinesOf(mb);
                            CancelInvoke(mb, null);
                            if (mb.m_Awoken)
                            {
                                Messages.Call(mb, "OnDestroy");
                            }
                        }
                    }
                }
            }
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.m_Children.Remove(go.m_Transform);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed || c.m_Dying)
            {
                return;
            }
            GameObject go = c.m_GameObject;
            if (!ReferenceEquals(go, null) && go.m_Dying)
            {
                return;
            }
            c.m_Dying = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutinesOf(mb);
                CancelInvoke(mb, null);
                if (!ReferenceEquals(go, null) && go.IsLive)
                {
                    if (mb.m_EnableCalled)
                    {
                        mb.m_EnableCalled = false;
                        Messages.Call(mb, "OnDisable");
                    }
                    if (mb.m_Awoken)
                    {
                        Messages.Call(mb, "OnDestroy");
                    }
                }
            }
            c.m_Destroyed = true;
            if (!ReferenceEquals(go, null))
            {
                go.m_Components.Remove(c);
            }
        }

        // ---- coroutines and Invoke ----

        internal static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (ReferenceEquals(c.m_Owner, mb))
                {
                    c.Stop();
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.s_Time + time, Rate = rate, Frame = s_FrameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => ReferenceEquals(e.Owner, owner) && e.Method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (e.Frame >= s_FrameCount || e.Time > Time.s_Time + 1e-6 || !s_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Rate > 0f)
                {
                    e.Time += e.Rate;
                }
                else
                {
                    s_Invokes.Remove(e);
                }
                System.Reflection.MethodInfo mi = Messages.Find(e.Owner.GetType(), e.Method, 0);
                if (mi == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Messages.Invoke(e.Owner, mi, null);
            }
        }
    }
}
