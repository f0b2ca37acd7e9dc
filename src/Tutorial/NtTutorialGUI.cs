/*
 * Debug panel that lists every tutorial row from the master data and can restart a chosen
 * tutorial. Enabling the GameObject runs OnInitData, which rebuilds all the display lists, so each
 * Show(true) reloads fresh data. OnStartTuroial looks up curTutorialId and calls OnStop so the
 * manager drops its last tutorials. It then raises an event: one for the single selected row, or
 * one for that row's whole page. SafeConvert and SafeConvertInt turn text input into numbers,
 * treating "-" as -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

namespace Tutorial
{
    public class NtTutorialGUI : MonoBehaviour
    {

        private string text = "";
        /// <summary>
        /// Filled in step with mListStr, so index i in both lists refers to the same tutorial row.
        /// </summary>
        private List<Wizard.ZenvalorTutorialData> mList = new List<Wizard.ZenvalorTutorialData>();
        private List<string> mListStr = new List<string>();
        private List<string> mUiTypeStr = new List<string>();
        private List<string> mSmallHandTypeStr = new List<string>();
        private List<string> mBigHandTypeStr = new List<string>();
        private List<string> mPageIdList = new List<string>();

        public Vector2 scrollPosition = Vector2.zero;
        public Vector2 scrollPosition2 = Vector2.zero;
        /// <summary>
        /// Key into ZenvalorTutorialDic used by OnStartTuroial. If no row has this key, nothing
        /// starts.
        /// </summary>
        private int curTutorialId = 1;
        public GUIStyle buttonstyle;
        bool result = false;
        float hsliderVale = 0f;
        int selectIndex = 0;

        public bool isNeedToShow = false;
        int selecteIndex = 0;
        int selected = 1;
        private GameObject NtTutorialGuiNewObj;

        /// <summary>
        /// Activating the GameObject triggers OnEnable and therefore a full data reload.
        /// Deactivating it leaves the lists as they are.
        /// </summary>
        public void Show(bool flag)
        {
            gameObject.SetActive(flag);
        }

        void OnEnable()
        {
            OnInitData();
        }

        public void OnInitData()
        {
            // All lists are cleared first so repeated enables do not append duplicates. An early
            // return below leaves them empty.
            mList.Clear();
            mListStr.Clear();
            mUiTypeStr.Clear();
            mSmallHandTypeStr.Clear();
            mBigHandTypeStr.Clear();
            mPageIdList.Clear();

            if (Wizard.Data.Master == null)
            {
                return;
            }
            var lDictionary = Wizard.Data.Master.ZenvalorTutorialDic;
            if (null == lDictionary || lDictionary.Count == 0)
            {
                return;
            }
            foreach (var v in lDictionary)
            {
                mList.Add(v.Value);
                mListStr.Add("引导ID:" + v.Value.id.ToString());
            }
            // The bounds 17, 5, 5 and 16 are fixed counts. An integer that no enum member defines
            // prints as its number instead of a name.
            for (int i = 0; i < 17; ++i)
            {
                mUiTypeStr.Add(((NtTutorialUIType)i).ToString());
            }
            for (int i = 0; i < 5; ++i)
            {
                mSmallHandTypeStr.Add(((NtSmallHandType)i).ToString());
            }
            for (int i = 0; i < 5; ++i)
            {
                mBigHandTypeStr.Add(((NtBigHandType)i).ToString());
            }
            for (int i = 0; i < 16; ++i)
            {
                // Each entry pairs the page name with its index, for example index 3 becomes
                // "<name>-3", so the number stays visible.
                mPageIdList.Add(((NtTutorialPageId)i).ToString() + "-" + i.ToString());
            }
        }

        void Update()
        {

        }

        void OnGUI()
        {
        }

        /// <summary>
        /// reset Tutorial environment
        /// </summary>
        void OnStop()
        {
            NtTutorialMgr.Instance.ClearLastTutorials();
        }

        /// <summary>
        /// start Comfirmed Tutorial
        /// </summary>
        void OnStartTuroial(bool isSingleTutorial = true)
        {
            // Requires Master to be loaded. This line dereferences Master without the null check
            // that OnInitData does.
            if (Wizard.Data.Master.ZenvalorTutorialDic != null && Wizard.Data.Master.ZenvalorTutorialDic.ContainsKey(curTutorialId))
            {

                var curData = Wizard.Data.Master.ZenvalorTutorialDic[curTutorialId];
                // Stopping before starting keeps the previous tutorial's steps from running
                // alongside the new one.
                OnStop();
                //初始化TutorialData,重新开始
                if (isSingleTutorial)
                {
                    List<Wizard.ZenvalorTutorialData> lList = new List<Wizard.ZenvalorTutorialData>();
                    lList.Add(curData);
                    // A one-element list is sent so the listener replays only the selected row.
                    // The second argument is passed as null.
                    EventDispatcher.TriggerEvent<List<Wizard.ZenvalorTutorialData>, MonoBehaviour>(EventName.TutorialEventGUIEditor, lList, null);
                }
                else
                {
                    // A page_type_id of 0 sends no page event, so a row without a page starts
                    // nothing in page mode.
                    if (curData.page_type_id != 0)
                    {
                        EventDispatcher.TriggerEvent<NtTutorialPageId, MonoBehaviour>(EventName.TutorialEventGUIPageEditor, (NtTutorialPageId)curData.page_type_id, null);
                    }
                }
            }
        }

        /// <summary>
        /// Empty or null input gives 0 and "-" gives -1. Anything else goes to float.Parse, which
        /// throws on non-numeric text and uses the current culture, so "2.5" gives 2.5 only where
        /// '.' is the decimal separator.
        /// </summary>
        private float SafeConvert(string s)
        {
            float result = 0f;
            if (!string.IsNullOrEmpty(s))
            {
                if (s.Equals("-"))
                {
                    return -1f;
                }
                result = float.Parse(s);
            }
            return result;
        }
        /// <summary>
        /// Same rules as SafeConvert but with int.Parse, so "7" gives 7 and "7.5" throws.
        /// </summary>
        private int SafeConvertInt(string s)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(s))
            {
                if (s.Equals("-"))
                {
                    return -1;
                }
                result = int.Parse(s);
            }
            return result;
        }
        private void DrawEditor()
        {
        }
    }
}
