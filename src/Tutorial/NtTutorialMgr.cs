using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;

namespace Tutorial
{
    /// <summary>
    /// Runs guidance steps one after another: a page opens the steps of its page id that are not
    /// done yet, and the debug panel's events run the records it picks.
    /// </summary>
    public class NtTutorialMgr : MonoBehaviour
    {
        private static NtTutorialMgr s_Instance;

        public static NtTutorialMgr Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    var go = new GameObject("NtTutorialMgr");
                    DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<NtTutorialMgr>();
                }
                return s_Instance;
            }
        }

        private readonly List<NtTutorialItemInfo> mItemList = new List<NtTutorialItemInfo>();

        void Awake()
        {
            s_Instance = this;
            EventDispatcher.AddListener<List<ZenvalorTutorialData>, MonoBehaviour>(EventName.TutorialEventGUIEditor, OnEditorTutorial);
            EventDispatcher.AddListener<NtTutorialPageId, MonoBehaviour>(EventName.TutorialEventGUIPageEditor, OpenTutorialByPageId);
        }

        void OnDestroy()
        {
            EventDispatcher.RemoveListener<List<ZenvalorTutorialData>, MonoBehaviour>(EventName.TutorialEventGUIEditor, OnEditorTutorial);
            EventDispatcher.RemoveListener<NtTutorialPageId, MonoBehaviour>(EventName.TutorialEventGUIPageEditor, OpenTutorialByPageId);
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        /// <summary>Runs the steps of the page that are not done yet, in id order.</summary>
        public void OpenTutorialByPageId(NtTutorialPageId pageId, MonoBehaviour page)
        {
            var list = Data.Master.ZenvalorTutorialDic.Values
                .Where(x => x.page_type_id == (int)pageId && !NtTutorialUtils.GetInstance().IsTutorialPageIdFinished(pageId, x.id))
                .OrderBy(x => x.id)
                .ToList();
            Play(list);
        }

        void OnEditorTutorial(List<ZenvalorTutorialData> list, MonoBehaviour page)
        {
            Play(list);
        }

        void Play(List<ZenvalorTutorialData> list)
        {
            if (list.Count == 0)
            {
                return;
            }
            ClearLastTutorials();
            foreach (var data in list)
            {
                var item = new NtTutorialItemInfo();
                item.mTutorialData = data;
                item.mCreateUIAction = () => CreateUI(item);
                mItemList.Add(item);
            }
            RunNext();
        }

        void RunNext()
        {
            if (mItemList.Count == 0)
            {
                return;
            }
            var item = mItemList[0];
            item.mStartTime = Time.realtimeSinceStartup;
            item.Run();
            item.mCoroutine = StartCoroutine(WaitFinish(item));
        }

        IEnumerator WaitFinish(NtTutorialItemInfo item)
        {
            while (!item.isFinished())
            {
                yield return null;
            }
            item.mCoroutine = null;
            item.OnFinished();
            item.Clear();
            mItemList.Remove(item);
            RunNext();
        }

        /// <summary>Creates the part named by the step's UI type on the step's own object.</summary>
        void CreateUI(NtTutorialItemInfo item)
        {
            var data = item.mTutorialData;
            if (data.mUIType == NtTutorialUIType.None)
            {
                return;
            }
            item.mBindingObj = new GameObject("Tutorial_" + data.id);
            item.mBindingObj.transform.localPosition = new Vector3(data.posX, data.posY, 0f);
            switch (data.mUIType)
            {
                case NtTutorialUIType.PanelArrow:
                    item.mPa = item.mBindingObj.AddComponent<NtTutorialPanelArrow>();
                    item.mPa.Show(true, false);
                    break;
                case NtTutorialUIType.HighLight:
                    item.mHl = item.mBindingObj.AddComponent<NtTutorialHighLight>();
                    item.mHl.Show(true, false);
                    break;
                case NtTutorialUIType.LeftPortrait:
                    item.mLp = item.mBindingObj.AddComponent<NtToturialLeftPortart>();
                    item.mLp.Show(true, false);
                    break;
                case NtTutorialUIType.LeftPortrait2:
                    item.mLp2 = item.mBindingObj.AddComponent<NtTutorialLeftPortrait2>();
                    item.mLp2.Show(true, false);
                    break;
            }
        }

        /// <summary>Stops and releases the steps still waiting or running.</summary>
        public void ClearLastTutorials()
        {
            foreach (var item in mItemList)
            {
                item.Clear();
            }
            mItemList.Clear();
        }

        public void StopCorotineEx(ref Coroutine coroutine)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }

        /// <summary>Reports a step's state; no API for it is known, so it is logged.</summary>
        public void UpdateServerTutorialState(int tutorialId, NtTutoiralState state, float startTime)
        {
            Debug.Log("Tutorial " + tutorialId + " " + state + " (started at " + startTime + ")");
        }
    }
}
