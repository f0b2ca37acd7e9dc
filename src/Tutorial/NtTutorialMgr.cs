using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;

namespace Tutorial
{
    /// <summary>
    /// Runs guidance steps one after another: a page opens the steps of its page id that are not
    /// done yet, and the debug panel's events run the records it picks. Each step's state is
    /// reported to the server.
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
            EventDispatcher.AddListener<NtTutorialPageId, int>(EventName.TutorialEnd, OnTutorialEnd);
        }

        void OnDestroy()
        {
            EventDispatcher.RemoveListener<List<ZenvalorTutorialData>, MonoBehaviour>(EventName.TutorialEventGUIEditor, OnEditorTutorial);
            EventDispatcher.RemoveListener<NtTutorialPageId, MonoBehaviour>(EventName.TutorialEventGUIPageEditor, OpenTutorialByPageId);
            EventDispatcher.RemoveListener<NtTutorialPageId, int>(EventName.TutorialEnd, OnTutorialEnd);
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        /// <summary>Runs the steps of the page that are not done yet, in id order, on the page's components.</summary>
        public void OpenTutorialByPageId(NtTutorialPageId pageId, MonoBehaviour page)
        {
            var list = Data.Master.ZenvalorTutorialDic.Values
                .Where(x => x.page_type_id == (int)pageId && !NtTutorialUtils.GetInstance().IsTutorialPageIdFinished(pageId, x.id))
                .OrderBy(x => x.id)
                .ToList();
            Play(list, page);
        }

        void OnEditorTutorial(List<ZenvalorTutorialData> list, MonoBehaviour page)
        {
            Play(list, page);
        }

        /// <summary>The last step of a masked page is done: the page's steps up to it are done.</summary>
        void OnTutorialEnd(NtTutorialPageId pageId, int tutorialId)
        {
            foreach (var data in Data.Master.ZenvalorTutorialDic.Values.Where(x => x.page_type_id == (int)pageId && x.id <= tutorialId))
            {
                NtTutorialUtils.GetInstance().SetTutorialPageIdFinished(pageId, data.id, true);
            }
        }

        void Play(List<ZenvalorTutorialData> list, MonoBehaviour page)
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
                mItemList.Add(item);
            }
            RunNext(page);
        }

        void RunNext(MonoBehaviour page)
        {
            if (mItemList.Count == 0)
            {
                return;
            }
            var item = mItemList[0];
            item.mCoroutine = StartCoroutine(RunItem(item, page));
        }

        /// <summary>
        /// After the step's gap, shows its UI on the named component of the page and waits until
        /// the step is finished: its delay is over, or its UI or (for a click step) the component
        /// is pressed.
        /// </summary>
        IEnumerator RunItem(NtTutorialItemInfo item, MonoBehaviour page)
        {
            var data = item.mTutorialData;
            if (data.gap_time > 0f)
            {
                yield return new WaitForSeconds(data.gap_time);
            }
            Transform target = FindComponent(page, data.component_path);
            UIButton button = target != null ? target.GetComponent<UIButton>() : null;
            if (data.IsFinished == 1)
            {
                item.mForceLastStepButton = button;
            }
            EventDelegate.Callback onPress = () =>
            {
                item.isClickFinished = true;
                item.SetFinish();
            };
            UIEventListener.VoidDelegate onClick = go => onPress();
            bool isClickStep = data.emerce_type == 1 || data.emerce_type == 5;
            if (isClickStep && button != null)
            {
                // First in the list: the page's own handler may clear the button's list (the home
                // screen's battle cards do) and end the run before a later delegate.
                button.onClick.Insert(0, new EventDelegate(onPress));
            }
            else if (isClickStep && target != null)
            {
                UIEventListener.Get(target.gameObject).onClick += onClick;
            }
            item.mCreateUIAction = () => CreateUI(item, target != null ? target : page != null ? page.transform : null);
            item.mStartTime = Time.realtimeSinceStartup;
            item.Run();
            while (!item.isFinished())
            {
                yield return null;
            }
            if (button != null)
            {
                EventDelegate.Remove(button.onClick, onPress);
            }
            else if (target != null)
            {
                UIEventListener.Get(target.gameObject).onClick -= onClick;
            }
            item.mCoroutine = null;
            item.OnFinished();
            item.Clear();
            // The finish may have opened another page's steps in place of these.
            if (mItemList.Remove(item))
            {
                RunNext(page);
            }
        }

        /// <summary>The component at path under the page, or under the page's parents (a path may start at the view).</summary>
        static Transform FindComponent(MonoBehaviour page, string path)
        {
            if (page == null || string.IsNullOrEmpty(path))
            {
                return null;
            }
            for (Transform t = page.transform; t != null; t = t.parent)
            {
                Transform found = t.Find(path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the part named by the step's UI type, with its hands, on the step's own object
        /// under parent, at the step's position for the screen's shape; a highlight takes the step's size.
        /// </summary>
        void CreateUI(NtTutorialItemInfo item, Transform parent)
        {
            var data = item.mTutorialData;
            if (data.mUIType == NtTutorialUIType.None && data.mSmallHandType == NtSmallHandType.None && data.mBigHandType == NtBigHandType.None)
            {
                return;
            }
            item.mBindingObj = new GameObject("Tutorial_" + data.id);
            item.mBindingObj.transform.SetParent(parent, false);
            item.mBindingObj.transform.localPosition = Position(data);
            switch (data.mUIType)
            {
                case NtTutorialUIType.PanelArrow:
                    item.mPa = item.mBindingObj.AddComponent<NtTutorialPanelArrow>();
                    item.mPa.Show(true, false);
                    break;
                case NtTutorialUIType.HighLight:
                    item.mHl = item.mBindingObj.AddComponent<NtTutorialHighLight>();
                    var frame = item.mBindingObj.AddComponent<UIWidget>();
                    frame.width = data.HighLightWidth;
                    frame.height = data.HighLightHeight;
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
            if (data.mSmallHandType != NtSmallHandType.None)
            {
                AddHand(item.mBindingObj, "SmallHand_" + data.mSmallHandType, data.SmallHandPosX, data.SmallHandPosY);
            }
            if (data.mBigHandType != NtBigHandType.None)
            {
                AddHand(item.mBindingObj, "BigHand_" + data.mBigHandType, data.BigHandPosX, data.BigHandPosY);
            }
        }

        static void AddHand(GameObject parent, string name, float x, float y)
        {
            var hand = new GameObject(name);
            hand.transform.SetParent(parent.transform, false);
            hand.transform.localPosition = new Vector3(x, y, 0f);
        }

        /// <summary>The step's position for the screen's shape: 4:3, 16:10, 16:9 or the wider iPhone X.</summary>
        static Vector3 Position(ZenvalorTutorialData data)
        {
            float aspect = (float)Screen.width / Screen.height;
            if (aspect < 1.5f)
            {
                return new Vector3(data.pos43X, data.pos43Y, 0f);
            }
            if (aspect < 1.7f)
            {
                return new Vector3(data.pos85X, data.pos85Y, 0f);
            }
            if (aspect > 1.9f)
            {
                return new Vector3(data.iPhoneXX, data.iPhoneXY, 0f);
            }
            return new Vector3(data.posX, data.posY, 0f);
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

        /// <summary>Reports a step's state to the server.</summary>
        public void UpdateServerTutorialState(int tutorialId, NtTutoiralState state, float startTime)
        {
            var task = new NtTutorialUpdateActionTask();
            task.SetParameter(tutorialId, state, startTime);
            StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task));
        }
    }
}
