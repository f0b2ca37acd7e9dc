// Stand-in for UnityEngine (not the real engine): AsyncOperation and ResourceRequest, finished by the stand-in at once or after a frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool m_Done;
        Action<AsyncOperation> m_Completed;

        internal AsyncOperation(bool done = false)
        {
            m_Done = done;
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public float progress
        {
            get { return m_Done ? 1f : (allowSceneActivation ? 0f : 0.9f); }
        }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_Done)
                {
                    value?.Invoke(this);
                }
                else
                {
                    m_Completed += value;
                }
            }
            remove
            {
                m_Completed -= value;
            }
        }

        internal void SetDone()
        {
            if (m_Done)
            {
                return;
            }
            m_Done = true;
            Action<AsyncOperation> handlers = m_Completed;
            m_Completed = null;
            if (handlers != null)
            {
                try
                {
                    handlers(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        readonly Object m_Asset;

        /// <summary>
        /// Created already done here, so the asset is there at once, while Unity's
        /// Resources.LoadAsync finishes on a later frame.
        /// </summary>
        internal ResourceRequest(Object asset) : base(true)
        {
            m_Asset = asset;
        }

        public Object asset
        {
            get { return m_Asset; }
        }
    }
}
