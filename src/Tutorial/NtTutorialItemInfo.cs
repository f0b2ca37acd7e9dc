/*
 * Holds the runtime state of one tutorial step: its data row, timing, callbacks, spawned UI
 * pieces, effects, bound objects and coroutine. Run executes the callbacks and resets the state. A
 * caller then polls isFinished, where the first UI piece present decides, and otherwise the row's
 * emerce_type decides by elapsed time or by a click flag. SetFinish pushes completion into the UI
 * pieces. Clear or AutoNoneForceClear tears the step down, and OnFinished reports completion to
 * the page tracker and the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;


namespace Tutorial
{
    //引导item信息
    public class NtTutorialItemInfo
    {
        public bool mIsImmediatelyShow;
        public float mDelayTime = 1.0f;  //每一个步骤的延迟
        /// <summary>
        /// Both constructors assign this again, so it ends up holding the moment the step object
        /// was built. The time checks in isFinished measure from that moment.
        /// </summary>
        public float mStartTime = Time.realtimeSinceStartup;  //每一个步骤的开始时间
        public NtTutorialItemType mDelayType;  //每一个步骤的延迟类型
        public Action mAction;
        public Action mCreateUIAction;
        public Wizard.ZenvalorTutorialData mTutorialData;
        public NtToturialRootItem mTourialItem;
        public bool isStart = false;
        public bool isCreateFinish = false;
        public NtTutorialPanelArrow mPa;
        public NtTutorialHighLight mHl;
        public NtToturialLeftPortart mLp;
        public NtTutorialLeftPortrait2 mLp2;
        public List<Effect> mEffect;
        public GameObject mBindingObj;
        public GameObject mBindingParentObj;
        public NtTutoiralState mTutorialState;
        public UnityEngine.Coroutine mCoroutine;
        public bool isClickFinished = false;
        public UIButton mForceLastStepButton;

        public NtTutorialItemInfo()
        {
            mStartTime = UnityEngine.Time.realtimeSinceStartup;
        }

        /// <summary>
        /// The UI callback runs before mAction, so the action can rely on UI pieces that the
        /// callback creates. The state is reset to None afterwards.
        /// </summary>
        public void Run()
        {
            if (null != mCreateUIAction)
            {
                mCreateUIAction();
            }
            if (null != mAction)
            {
                mAction();
            }
            SetTutorialState(NtTutoiralState.None);
        }

        public void SetTutorialState(NtTutoiralState state)
        {
            mTutorialState = state;
        }

        public NtTutorialItemInfo(NtTutorialItemType type, float time, Action action)
        {
            mDelayType = type;
            mDelayTime = time;
            mAction = action;
            mStartTime = UnityEngine.Time.realtimeSinceStartup;
        }
        //对比开始结束时间
        public bool isFinished()
        {
            // Checked in a fixed order: arrow, highlight, portrait, second portrait. The first
            // non-null piece alone decides, and any later pieces and emerce_type are ignored.
            if (mPa != null)
            {
                return mPa.isFinised();
            }
            if (mHl != null)
            {
                return mHl.isFinised();
            }
            if (mLp != null)
            {
                return mLp.isFinised();
            }
            if (mLp2 != null)
            {
                return mLp2.isFinised();
            }

            // 0: 延迟时间步骤
            // 4: 不做处理的引导; 用于前置剧情和引导之间需要一段间隔时间的进行设置
            if (mTutorialData.emerce_type == 0 || mTutorialData.emerce_type == 4)
            {
                // Uses the row's delay_time, not mDelayTime. For example, with mStartTime 10.0 and
                // delay_time 2, this returns true once realtimeSinceStartup reaches 12.0.
                return (UnityEngine.Time.realtimeSinceStartup - mStartTime) >= mTutorialData.delay_time;
            }
            // 1: 点击类引导; 必须点击层才能接着下一个引导
            // 5: 点击中断类
            else if (mTutorialData.emerce_type == 1 || mTutorialData.emerce_type == 5)
            {
                // Stays false until something sets the public isClickFinished field, so the step
                // waits on that flag.
                return isClickFinished;
            }
            // Any other emerce_type counts as finished at once.
            return true;
        }

        /// <summary>
        /// Only the UI pieces are marked. isClickFinished is not touched, so steps finished by
        /// click still depend on that flag.
        /// </summary>
        public void SetFinish()
        {
            if (mPa != null)
            {
                mPa.SetFinished(true);
            }
            if (mHl != null)
            {
                mHl.SetFinished(true);
            }
            if (mLp != null)
            {
                mLp.SetFinished(true);
            }
            if (mLp2 != null)
            {
                mLp2.SetFinished(true);
            }
        }

        public void Clear()
        {
            if (null != mCoroutine)
            {
                // The handle is passed by ref so the manager can update the stored coroutine
                // reference as it stops it.
                NtTutorialMgr.Instance.StopCorotineEx(ref mCoroutine);
            }
            InnerClear();
        }

        private void InnerClear()
        {
            if (mEffect != null)
            {
                for (int i = 0; i < mEffect.Count; ++i)
                {
                    if (mEffect[i] != null)
                    {
                        mEffect[i].Stop();
                        // Each slot is nulled before the list is emptied, so the stopped effects
                        // are no longer referenced from here.
                        mEffect[i] = null;
                    }
                }
                mEffect.Clear();
            }
            //停止后就可以释放对象
            if (mPa != null)
            {
                mPa.Show(false, true);
                mPa = null;
            }
            if (mHl != null)
            {
                mHl.Show(false, true);
                mHl = null;
            }
            if (mLp != null)
            {
                mLp.Show(false, true);
                mLp = null;
            }
            if (mLp2 != null)
            {
                mLp2.Show(false, true);
                mLp2 = null;
            }
            // Unity's object-to-bool test is false both for null and for objects already
            // destroyed, which skips a second Destroy call.
            if (mBindingObj)
            {
                UnityEngine.GameObject.Destroy(mBindingObj);
            }
            if (mBindingParentObj)
            {
                UnityEngine.GameObject.Destroy(mBindingParentObj);
            }
        }

        public void AutoNoneForceClear()
        {
            // With IsCoverMask 0 the coroutine is stopped as well. For any other value only
            // InnerClear runs, and the coroutine is left running.
            if (mTutorialData.IsCoverMask == 0)
            {
                Clear();
            }
            else
            {
                InnerClear();
            }
        }

        public void OnFinished()
        {
            // IsCoverMask 0 marks the step finished on its page, and 1 runs the forced-finish
            // path. Other values do neither, but the server update below runs in every case.
            if (mTutorialData.IsCoverMask == 0)
            {
                NtTutorialUtils.GetInstance().SetTutorialPageIdFinished((NtTutorialPageId)(mTutorialData.page_type_id), mTutorialData.id, true);
            }
            else if (mTutorialData.IsCoverMask == 1)
            {
                OnForceTutorialFinished(this);
            }
            NtTutorialMgr.Instance.UpdateServerTutorialState(mTutorialData.id, NtTutoiralState.Finished, mStartTime);
        }

        public static void OnForceTutorialFinished(NtTutorialItemInfo itemInfo)
        {
            // Only rows with IsFinished equal to 1 act. TutorialEnd is raised only when
            // IsCoverMask is also 1, and the stored last-step button's onClick handlers are then
            // run as if it were clicked.
            if (itemInfo.mTutorialData.IsFinished == 1)
            {
                if (itemInfo.mTutorialData.IsCoverMask == 1)
                {
                    EventDispatcher.TriggerEvent<NtTutorialPageId, int>(EventName.TutorialEnd, (NtTutorialPageId)itemInfo.mTutorialData.page_type_id, itemInfo.mTutorialData.id);
                }
                EventDelegate.Execute(itemInfo.mForceLastStepButton.onClick);
            }
        }
    }
}
