// Stand-in for UnityEngine (not the real engine): Scene, a handle to a scene known to the stand-in SceneManager.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        internal int handle
        {
            get { return m_Handle; }
        }

        public string name
        {
            get { return SceneManager.Data(m_Handle)?.Name; }
        }

        public bool isLoaded
        {
            get { return SceneManager.Data(m_Handle)?.Loaded ?? false; }
        }

        public int buildIndex
        {
            get { return SceneManager.Data(m_Handle)?.BuildIndex ?? -1; }
        }

        public bool IsValid()
        {
            return SceneManager.Data(m_Handle) != null;
        }

        /// <summary>
        /// An unloaded or invalid scene gives an empty array in this stub, unlike Unity, which
        /// throws an ArgumentException.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (ReferenceEquals(go.m_Transform.m_Parent, null) && go.m_SceneHandle == m_Handle)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs)
        {
            return lhs.m_Handle == rhs.m_Handle;
        }

        public static bool operator !=(Scene lhs, Scene rhs)
        {
            return lhs.m_Handle != rhs.m_Handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s.m_Handle == m_Handle;
        }

        public override int GetHashCode()
        {
            return m_Handle;
        }
    }
}
