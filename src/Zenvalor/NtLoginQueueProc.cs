/*
 * Exposes the game's login queue manager as a title-screen step. Start initialises the manager,
 * then runs its queue-checking coroutine on the MonoBehaviour given to the constructor. IsFinished
 * and IsCanceled are read straight from the manager.
 */
using UnityEngine;
using Wizard;
using Wizard.Title;

namespace Zenvalor
{
    public class NtLoginQueueProc : ITitleProc
    {
        /// <summary>
        /// Hosts the coroutine; Unity stops the check if this object is disabled or destroyed.
        /// </summary>
        private MonoBehaviour m_coroutineObj;

        public NtLoginQueueProc(MonoBehaviour coroutineObj)
        {
            m_coroutineObj = coroutineObj;
        }

        public void Start()
        {
            GameMgr.GetIns().GetLoginQueueMgrIns().Init();
            m_coroutineObj.StartCoroutine(GameMgr.GetIns().GetLoginQueueMgrIns().CheckLoginQueueProc());
        }

        public bool IsFinished
        {
            get
            {
                return GameMgr.GetIns().GetLoginQueueMgrIns().IsFinished;
            }
        }

        public bool IsCanceled
        {
            get
            {
                return GameMgr.GetIns().GetLoginQueueMgrIns().IsCanceled;
            }
        }
    }
}
