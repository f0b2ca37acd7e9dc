// Stand-in for UnityEngine (not the real engine): Resources; prefabs and art are blank placeholders unless registered, text assets are read from Resources.RootPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".csv", ".bytes", "" };
        static readonly Dictionary<string, Func<GameObject>> s_Builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Blanks = new Dictionary<string, Object>();

        // Stand-in: the folder Load<TextAsset> reads files from.
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Stand-in: how the prefab at path is made; build runs once, on the first load, and Instantiate clones its result.
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            path = Normalize(path);
            s_Builders[path] = build;
            s_Prefabs.Remove(path);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            path = Normalize(path);
            Type type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(GameObject))
            {
                return Prefab(path);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Prefab(path);
                Component c = prefab.GetComponent(type);
                // When the prefab lacks the component, a concrete type is added to it, so this
                // gives a component where Unity would give null for a missing asset.
                if (c == null && !type.IsAbstract && type != typeof(Component))
                {
                    c = prefab.AddComponent(type);
                }
                return c;
            }
            if (type == typeof(TextAsset))
            {
                return LoadText(path);
            }
            if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Material) || type == typeof(Sprite) || type == typeof(AudioClip))
            {
                string key = (type == typeof(Texture) ? typeof(Texture2D) : type).Name + "|" + path;
                if (!s_Blanks.TryGetValue(key, out Object blank) || blank == null)
                {
                    blank = type == typeof(Material) ? new Material((Shader)null)
                        : type == typeof(Sprite) ? new Sprite()
                        : type == typeof(AudioClip) ? new AudioClip()
                        : (Object)new Texture2D(2, 2);
                    blank.name = LastSegment(path);
                    s_Blanks[key] = blank;
                }
                return blank;
            }
            if (type == typeof(Object))
            {
                if (!s_Builders.ContainsKey(path))
                {
                    TextAsset text = LoadText(path);
                    if (text != null)
                    {
                        return text;
                    }
                }
                return Prefab(path);
            }
            // Types not checked above give null here, while Unity returns any asset of that type
            // found at the path.
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Normalize(path ?? "");
            List<T> found = new List<T>();
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(RootPath, path);
                if (Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    {
                        TextAsset t = ReadText(file);
                        found.Add((T)(Object)t);
                    }
                }
                return found.ToArray();
            }
            // Other types walk only the registered prefab paths, in ordinal order, each through
            // Load, so LoadAll of Texture2D or Sprite yields one blank per matching registered
            // path.
            List<string> keys = new List<string>(s_Builders.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                if (path.Length == 0 || key == path || key.StartsWith(path + "/"))
                {
                    if (Load(key, typeof(T)) is T asset)
                    {
                        found.Add(asset);
                    }
                }
            }
            return found.ToArray();
        }

        public static ResourceRequest LoadAsync(string path)
        {
            // The asset is loaded synchronously before the request is built.
            return new ResourceRequest(Load(path));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load<T>(path));
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(true);
        }

        /// <summary>
        /// Does nothing here; blanks and built prefabs stay cached until ResetState, unlike Unity,
        /// which unloads the asset.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        static GameObject Prefab(string path)
        {
            if (s_Prefabs.TryGetValue(path, out GameObject cached) && cached != null)
            {
                return cached;
            }
            GameObject prefab = null;
            if (s_Builders.TryGetValue(path, out Func<GameObject> build) && build != null)
            {
                Engine.s_AssetMode++;
                try
                {
                    prefab = build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    Engine.s_AssetMode--;
                }
            }
            if (prefab == null)
            {
                prefab = new GameObject(LastSegment(path), true);
            }
            foreach (GameObject go in GameObject.Walk(prefab, true))
            {
                go.m_IsAsset = true;
            }
            s_Prefabs[path] = prefab;
            return prefab;
        }

        static TextAsset LoadText(string path)
        {
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(RootPath, path + ext);
                if (File.Exists(file))
                {
                    return ReadText(file);
                }
            }
            return null;
        }

        static TextAsset ReadText(string file)
        {
            TextAsset t = new TextAsset(File.ReadAllBytes(file));
            t.name = Path.GetFileNameWithoutExtension(file);
            return t;
        }

        static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        static string LastSegment(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        internal static void ResetState()
        {
            s_Builders.Clear();
            s_Prefabs.Clear();
            s_Blanks.Clear();
        }
    }
}
