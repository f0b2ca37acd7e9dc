// Stand-in for UnityEngine (not the real engine): SceneManager; a scene load makes a blank root object named after the scene, then runs the builder registered for it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal sealed class SceneData
        {
            public int Handle;
            public string Name;
            public bool Loaded;
            public int BuildIndex;
        }

        sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        internal const int DontDestroyOnLoadHandle = -1;
        const string InitialSceneName = "Boot";

        static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static readonly Dictionary<string, int> s_BuildIndex = new Dictionary<string, int>();
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<string> s_LoadedNames = new List<string>();
        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        static int s_NextHandle = 1;
        static int s_ActiveHandle;
        static int s_BuildingHandle;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        // Stand-in: what a scene holds; run after its blank root object is made.
        public static void RegisterScene(string name, Action build)
        {
            s_Builders[name] = build;
        }

        // Stand-in: the names of the scenes loaded so far, in load order.
        public static IReadOnlyList<string> LoadedSceneNames
        {
            get { return s_LoadedNames.AsReadOnly(); }
        }

        public static int sceneCount
        {
            get
            {
                EnsureInitialScene();
                return s_Loaded.Count;
            }
        }

        public static Scene GetActiveScene()
        {
            EnsureInitialScene();
            return new Scene(s_ActiveHandle);
        }

        public static Scene GetSceneByName(string name)
        {
            EnsureInitialScene();
            foreach (SceneData d in s_Loaded)
            {
                if (d.Name == name)
                {
                    return new Scene(d.Handle);
                }
            }
            return new Scene(0);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            s_Pending.Add(new PendingLoad { Name = sceneName, Mode = mode });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation();
            s_Pending.Add(new PendingLoad { Name = sceneName, Mode = mode, Operation = op });
            return op;
        }

        /// <summary>
        /// Unloads at once and returns an operation that is already done, while Unity unloads over
        /// later frames; this stub also unloads the only loaded scene, which Unity refuses to do.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            EnsureInitialScene();
            SceneData d = s_Loaded.Find(s => s.Name == sceneName);
            if (d == null)
            {
                return null;
            }
            foreach (GameObject go in new Scene(d.Handle).GetRootGameObjects())
            {
                go.DestroyNow();
            }
            d.Loaded = false;
            s_Loaded.Remove(d);
            if (s_ActiveHandle == d.Handle && s_Loaded.Count > 0)
            {
                s_ActiveHandle = s_Loaded[0].Handle;
            }
            return new AsyncOperation(true);
        }

        internal static SceneData Data(int handle)
        {
            if (handle == DontDestroyOnLoadHandle)
            {
                return new SceneData { Handle = handle, Name = "DontDestroyOnLoad", Loaded = true, BuildIndex = -1 };
            }
            return s_Scenes.TryGetValue(handle, out SceneData d) ? d : null;
        }

        internal static int HandleForNewObject()
        {
            if (s_BuildingHandle != 0)
            {
                return s_BuildingHandle;
            }
            EnsureInitialScene();
            return s_ActiveHandle;
        }

        static void EnsureInitialScene()
        {
            if (s_ActiveHandle == 0)
            {
                s_ActiveHandle = NewScene(InitialSceneName).Handle;
            }
        }

        static SceneData NewScene(string name)
        {
            // Build indices go to names in the order they are first loaded, counting from 0 with
            // the initial scene, so a loaded scene never gets -1 here; Unity takes them from the
            // build settings list and gives -1 to a scene not in it.
            if (!s_BuildIndex.TryGetValue(name, out int index))
            {
                index = s_BuildIndex.Count;
                s_BuildIndex[name] = index;
            }
            SceneData d = new SceneData { Handle = s_NextHandle++, Name = name, Loaded = true, BuildIndex = index };
            s_Scenes[d.Handle] = d;
            s_Loaded.Add(d);
            return d;
        }

        // Called by Engine.Frame at the start of a frame: loads requested since the last frame happen now.
        internal static void ProcessPendingLoads()
        {
            foreach (PendingLoad p in s_Pending.ToArray())
            {
                if (p.Operation != null && !p.Operation.allowSceneActivation)
                {
                    continue;
                }
                s_Pending.Remove(p);
                Load(p.Name, p.Mode);
                p.Operation?.SetDone();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            EnsureInitialScene();
            Scene previous = new Scene(s_ActiveHandle);
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in new List<GameObject>(Engine.LiveObjects()))
                {
                    if (go.IsLive && ReferenceEquals(go.m_Transform.m_Parent, null) && go.m_SceneHandle != DontDestroyOnLoadHandle)
                    {
                        go.DestroyNow();
                    }
                }
                foreach (SceneData old in s_Loaded)
                {
                    old.Loaded = false;
                }
                s_Loaded.Clear();
            }
            SceneData d = NewScene(name);
            s_LoadedNames.Add(name);
            if (mode == LoadSceneMode.Single)
            {
                s_ActiveHandle = d.Handle;
                Time.MarkLevelLoad();
            }
            s_BuildingHandle = d.Handle;
            try
            {
                new GameObject(name);
                if (s_Builders.TryGetValue(name, out Action build) && build != null)
                {
                    build();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_BuildingHandle = 0;
            }
            Scene scene = new Scene(d.Handle);
            try
            {
                if (mode == LoadSceneMode.Single)
                {
                    activeSceneChanged?.Invoke(previous, scene);
                }
                sceneLoaded?.Invoke(scene, mode);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void ResetState()
        {
            s_Scenes.Clear();
            s_Loaded.Clear();
            s_BuildIndex.Clear();
            s_Builders.Clear();
            s_LoadedNames.Clear();
            s_Pending.Clear();
            s_ActiveHandle = 0;
            s_BuildingHandle = 0;
            sceneLoaded = null;
            activeSceneChanged = null;
        }
    }
}
