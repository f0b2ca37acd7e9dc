/*
 * Drives one chapter node on the chapter-selection flow chart. Init fills in the icon, clear
 * label, maintenance marker and both the unfocused and focused parts from the chapter data, and
 * hands this object to the three animation helpers. The layout switches between an unfocused state
 * (small icon, chapter number only) and a focused state (large icon, header panel with title). The
 * SetUi overloads apply the intermediate steps of each switch, and ChapterObjectClearAnimation
 * steps through one such sequence with fixed 1/50-second waits. Maintenance chapters skip the
 * focus animations but still fire their callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// 章
    /// </summary>
    public class ChapterObject : MonoBehaviour
    {
        [SerializeField]
        private UISprite _chapterIconSprite;
        [SerializeField]
        private UILabel _clearLabel;
        [SerializeField]
        private UISprite _nextConnectionLineSprite;
        [SerializeField]
        private GameObject _maintenanceParts;
        [SerializeField]
        private NotFocusedChapterObjectParts _notFocusedParts;
        [SerializeField]
        private FocusedChapterObjectParts _focusedParts;

        [Header("演出用")]
        [SerializeField]
        private Vector2Int _chapterIconMinSize = new Vector2Int(90, 90);
        [SerializeField]
        private Vector2Int _chapterIconMaxSize = new Vector2Int(100, 100);
        /// <summary>
        /// The smaller panel size is used when unfocused or shrinking, the larger one when fully
        /// focused.
        /// </summary>
        [SerializeField]
        private Vector2Int _focusedPanelMinSize = new Vector2Int(340, 50);
        [SerializeField]
        private Vector2Int _focusedPanelMaxSize = new Vector2Int(477, 60);
        /// <summary>
        /// Stays 0 unless set in the inspector. The clear animation grows the next-chapter line
        /// from this height up to _connectionLineMaxHeight.
        /// </summary>
        [SerializeField]
        private int _connectionLineMinHeight;
        [SerializeField]
        private int _connectionLineMaxHeight = 160;

        [SerializeField]
        private ChapterObjectFocusAnimation _focusAnimation;
        [SerializeField]
        private ChapterObjectEntranceAnimation _entranceAnimation;
        [SerializeField]
        private ChapterObjectClearAnimation _clearAnimation;

        /// <summary>
        /// Set only by Init. The focus and clear methods read IsMaintenanceChapter from it, so Init
        /// must run first.
        /// </summary>
        public StoryChapterData ChapterData { get; private set; }

        /// <summary>
        /// Must be called before any member that reads ChapterData. The click callback is wrapped
        /// so the caller receives this object. chapterTitle must be non-null because it is split at
        /// its first space.
        /// </summary>
        public void Init(StoryChapterData chapterData, Texture headerTexture, string chapterTitle, System.Action<ChapterObject> clickCallback)
        {
            // データ
            ChapterData = chapterData;

            // UI
            SetChapterIcon(chapterData.IsLocked);
            SetClearLabel(chapterData.ClearStatus);
            _maintenanceParts.SetActive(chapterData.IsMaintenanceChapter);
            SetNotFocusedParts(chapterData.ChapterId);
            SetFocusedParts(headerTexture, chapterTitle, () => clickCallback.Call(this));

            // 演出
            _focusAnimation.Init(this);
            _entranceAnimation.Init(this);
            _clearAnimation.Init(this);
        }

        private void SetChapterIcon(bool isLocked)
        {
            string spriteName = isLocked
                ? ChapterSelectionAtlasSpriteNameDefine.LOCKED_CHAPTER_ICON
                : ChapterSelectionAtlasSpriteNameDefine.CHAPTER_ICON;
            _chapterIconSprite.spriteName = spriteName;
        }

        private void SetClearLabel(StoryChapterData.ChapterClearStatus clearStatus)
        {
            //「未クリア」であれば非表示
            _clearLabel.gameObject.SetActive(clearStatus != StoryChapterData.ChapterClearStatus.NotCleared);
            // The colour is applied for every status, including the hidden NotCleared case.
            AreaSelectUtility.SetClearLabelColor(_clearLabel, clearStatus);
        }

        private void SetNotFocusedParts(int chapterId)
        {
            // Passes the chapter id as a string to the short chapter-number system text; for
            // example, chapterId 4 passes "4".
            _notFocusedParts.SetChapterNumberText(Data.SystemText.Get("Story_Short_Chapter_Number", chapterId.ToString()));
        }

        private void SetFocusedParts(Texture headerTexture, string chapterTitle, System.Action clickCallback)
        {
            // 章のタイトルをスペースで分割する
            int spaceIndex = chapterTitle.IndexOf(" ");
            // Splits at the first space: "A B C" gives the number "A" and the title "B C". With no
            // space, or with a space at index 0, the number becomes "???" and the title keeps the
            // whole string.
            string chapterTitlePeriodText = spaceIndex > 0 ? chapterTitle.Substring(0, spaceIndex) : "???";
            string chapterTitleLabelText = spaceIndex > 0 ? chapterTitle.Substring(spaceIndex + 1) : chapterTitle;

            _focusedParts.SetPanelTexture(headerTexture);
            _focusedParts.SetChapterNumberText(chapterTitlePeriodText);
            _focusedParts.SetChapterTitleText(chapterTitleLabelText);
            _focusedParts.SetClickCallback(clickCallback);
        }

        public void UpdateChapterTitleMarqueeWidth()
        {
            _focusedParts.UpdateChapterTitleMarqueeWidth();
        }

        /// <summary>
        /// null means there is no next chapter and disables the sprite. A value only chooses the
        /// locked or unlocked line sprite and leaves the enabled flag as it is.
        /// </summary>
        public void SetNextConnectionLine(bool? isLockedNextChapter)
        {
            // 次の章が無い場合、表示しない
            if (isLockedNextChapter == null)
            {
                _nextConnectionLineSprite.enabled = false;
                return;
            }

            var spriteName = isLockedNextChapter.Value
                ? ChapterSelectionAtlasSpriteNameDefine.LOCKED_CONNECTION_LINE
                : ChapterSelectionAtlasSpriteNameDefine.CONNECTION_LINE;
            _nextConnectionLineSprite.spriteName = spriteName;
        }

        /// <summary>
        /// Full unfocused layout: small icon, number part active with its collider on, and the
        /// focused part hidden and reset to the small panel without a title. This gives a later
        /// focus-on a known starting state.
        /// </summary>
        public void SetFocusOffUi()
        {
            SetChapterIconSize(_chapterIconMinSize);
            _notFocusedParts.SetActive(true);
            _notFocusedParts.SetColliderActive(true);
            _focusedParts.SetActive(false);
            _focusedParts.SetPanelSize(_focusedPanelMinSize);
            _focusedParts.SetChapterTitleActive(false);
        }

        /// <summary>
        /// Maintenance chapters return without changes and keep their current layout.
        /// </summary>
        private void SetFocusOnUi()
        {
            if (ChapterData.IsMaintenanceChapter)
                return;

            SetChapterIconSize(_chapterIconMaxSize);
            _notFocusedParts.SetActive(false);
            _focusedParts.SetActive(true);
            _focusedParts.SetColliderActive(true);
            _focusedParts.SetPanelSize(_focusedPanelMaxSize);
            _focusedParts.SetChapterTitleActive(true);
        }

        /// <summary>
        /// Maintenance chapters never play focus animations.
        /// </summary>
        public void PlayFocusOffAnimation()
        {
            if (ChapterData.IsMaintenanceChapter)
                return;
            _focusAnimation.PlayFocusOff();
        }

        public void PlayFocusOnAnimation(GameObject focusEffect)
        {
            // Same as the full overload, with no sound delay and no completion callback.
            PlayFocusOnAnimation(focusEffect, 0, null);
        }

        public void PlayFocusOnAnimation(GameObject focusEffect, float seDelaySeconds, System.Action finishCallback)
        {
            // Maintenance chapters get no focus effect, but finishCallback still runs at once so a
            // caller waiting on it can continue.
            if (ChapterData.IsMaintenanceChapter)
            {
                focusEffect.SetActive(false);
                finishCallback.Call();
                return;
            }
            
            _focusAnimation.PlayFocusOn(focusEffect, seDelaySeconds, finishCallback);
        }

        public void PrepareEntranceAnimation()
        {
            _entranceAnimation.Prepare();
        }

        /// <summary>
        /// Runs the animation coroutine to its end, then calls finishCallback; the second-half
        /// wrapper below works the same way.
        /// </summary>
        public IEnumerator PlayEntranceFirstHalfAnimationCoroutine(System.Action finishCallback)
        {
            yield return _entranceAnimation.PlayFirstHalfCoroutine();
            finishCallback.Call();
        }

        public IEnumerator PlayEntranceSecondHalfAnimationCoroutine(System.Action finishCallback)
        {
            yield return _entranceAnimation.PlaySecondHalfCoroutine();
            finishCallback.Call();
        }

        public void PrepareClearAnimation()
        {
            _clearAnimation.Prepare();
        }

        /// <summary>
        /// There is no completion callback here; callers wait on the coroutine itself.
        /// </summary>
        public IEnumerator PlayClearAnimationCoroutine(GameObject clearEffect)
        {
            yield return _clearAnimation.PlayClearCoroutine(clearEffect);
        }

        public IEnumerator PlayClearFocusOffAnimationCoroutine(System.Action finishCallback)
        {
            yield return _clearAnimation.PlayFocusOffCoroutine();
            finishCallback.Call();
        }

        public IEnumerator PlayClearFocusOnAnimationCoroutine(
            GameObject focusEffect,
            System.Action<int> centerOnFunc,
            System.Action focusChangeFunc,
            System.Action finishCallback)
        {
            // For maintenance chapters the animation is skipped, but the same three callbacks run
            // in the animated path's order: centering with argument 10, then the focus change,
            // then finishCallback.
            if (ChapterData.IsMaintenanceChapter)
            {
                focusEffect.SetActive(false);
                centerOnFunc.Call(10);
                focusChangeFunc.Call();
                finishCallback.Call();
                yield break;
            }

            yield return _clearAnimation.PlayFocusOnCoroutine(focusEffect, centerOnFunc, focusChangeFunc);
            finishCallback.Call();
        }

        private void SetChapterIconSize(Vector2Int size)
        {
            _chapterIconSprite.width = size.x;
            _chapterIconSprite.height = size.y;
        }

        public void AttachAndPlayFocusEffect(GameObject effect)
        {
            // Focus effects sit on the icon, and clear effects sit on the clear label.
            AttachAndPlayEffect(_chapterIconSprite.gameObject, effect);
        }

        public void AttachAndPlayClearEffect(GameObject effect)
        {
            AttachAndPlayEffect(_clearLabel.gameObject, effect);
        }

        private static void AttachEffect(GameObject parent, GameObject effect)
        {
            Transform trans = effect.transform;
            var uiScale = UIManager.GetInstance().UIManagerRoot.transform.localScale;
            trans.parent = parent.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            // Uses the same local reset and inverse UI-root scale as the background view's helper,
            // so the root's scale is cancelled for the effect. The effect also takes the parent's
            // layer down its whole hierarchy.
            trans.localScale = new Vector3(1f / uiScale.x, 1f / uiScale.y, 1f / uiScale.z);
            UIManager.GetInstance().SetLayerRecursive(trans, parent.layer);
        }

        private static void AttachAndPlayEffect(GameObject parent, GameObject effect)
        {
            AttachEffect(parent, effect);
            // Deactivating and then reactivating re-runs the effect's enable handling, so a reused
            // effect restarts even if it was already active.
            effect.SetActive(false);
            effect.SetActive(true);
        }

        /// <summary>
        /// Steps from focused to unfocused. Type_0 sets the focused layout with the focused
        /// collider off so it cannot be clicked mid-animation. Type_1 shrinks the panel and hides
        /// the title, Type_2 swaps to the number part, Type_3 sets the icon to the midpoint size,
        /// and Type_4 applies the full unfocused layout.
        /// </summary>
        public void SetUi(FocusOffAnimationUiType type)
        {
            switch (type)
            {
                case FocusOffAnimationUiType.Type_0:
                    SetFocusOnUi();
                    _focusedParts.SetColliderActive(false);
                    break;
                case FocusOffAnimationUiType.Type_1:
                    _focusedParts.SetPanelSize(_focusedPanelMinSize);
                    _focusedParts.SetChapterTitleActive(false);
                    break;
                case FocusOffAnimationUiType.Type_2:
                    _notFocusedParts.SetActive(true);
                    _focusedParts.SetActive(false);
                    break;
                case FocusOffAnimationUiType.Type_3:
                    SetChapterIconSize((_chapterIconMinSize + _chapterIconMaxSize) / 2);
                    break;
                case FocusOffAnimationUiType.Type_4:
                    SetFocusOffUi();
                    break;
                default:
                    // Any value outside the listed members throws, for example an integer cast to
                    // the enum.
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Steps from unfocused to focused. Type_0 sets the unfocused layout with the number
        /// collider off. Type_1 shows the focused part with the icon at the midpoint size, and
        /// Type_2 applies the full focused layout.
        /// </summary>
        public void SetUi(FocusOnAnimationUiType type)
        {
            switch (type)
            {
                case FocusOnAnimationUiType.Type_0:
                    SetFocusOffUi();
                    _notFocusedParts.SetColliderActive(false);
                    break;
                case FocusOnAnimationUiType.Type_1:
                    SetChapterIconSize((_chapterIconMinSize + _chapterIconMaxSize) / 2);
                    _notFocusedParts.SetActive(false);
                    _focusedParts.SetActive(true);
                    break;
                case FocusOnAnimationUiType.Type_2:
                    SetFocusOnUi();
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Type_0 hides the next-chapter line and the maintenance marker, Type_1 shows the line's
        /// object again, and Type_2 restores the marker only for maintenance chapters. Showing the
        /// object does not touch the sprite's enabled flag, so a line disabled by
        /// SetNextConnectionLine stays hidden.
        /// </summary>
        public void SetUi(EntranceAnimationUiType type)
        {
            switch (type)
            {
                case EntranceAnimationUiType.Type_0:
                    _nextConnectionLineSprite.gameObject.SetActive(false);
                    _maintenanceParts.SetActive(false);
                    break;
                case EntranceAnimationUiType.Type_1:
                    _nextConnectionLineSprite.gameObject.SetActive(true);
                    break;
                case EntranceAnimationUiType.Type_2:
                    _maintenanceParts.SetActive(ChapterData.IsMaintenanceChapter);
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Type_0 is the clear animation's starting state: focused layout, clear label off and the
        /// next-chapter line at its minimum height. Type_1 turns the label back on.
        /// </summary>
        public void SetUi(ClearAnimationUiType type)
        {
            switch (type)
            {
                case ClearAnimationUiType.Type_0:
                    SetFocusOnUi();
                    // Toggles the label component, which is a separate switch from the GameObject
                    // activation that SetClearLabel uses.
                    _clearLabel.enabled = false;
                    _nextConnectionLineSprite.height = _connectionLineMinHeight;
                    break;
                case ClearAnimationUiType.Type_1:
                    _clearLabel.enabled = true;
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        public void SetUi(ClearFocusOffAnimationUiType type)
        {
            switch (type)
            {
                case ClearFocusOffAnimationUiType.Type_0:
                    _focusedParts.SetPanelSize(_focusedPanelMinSize);
                    _focusedParts.SetChapterTitleActive(false);
                    break;
                case ClearFocusOffAnimationUiType.Type_1:
                    _notFocusedParts.SetActive(true);
                    _focusedParts.SetActive(false);
                    break;
                case ClearFocusOffAnimationUiType.Type_2:
                    // The line grows over three steps; with min 0 and max 160 the heights are 40,
                    // 80 and 160. Integer division drops any remainder.
                    _nextConnectionLineSprite.height = (_connectionLineMinHeight * 3 + _connectionLineMaxHeight) / 4;
                    break;
                case ClearFocusOffAnimationUiType.Type_3:
                    _nextConnectionLineSprite.height = (_connectionLineMinHeight + _connectionLineMaxHeight) / 2;
                    break;
                case ClearFocusOffAnimationUiType.Type_4:
                    _nextConnectionLineSprite.height = _connectionLineMaxHeight;
                    break;
                case ClearFocusOffAnimationUiType.Type_5:
                    SetChapterIconSize((_chapterIconMinSize + _chapterIconMaxSize) / 2);
                    break;
                case ClearFocusOffAnimationUiType.Type_6:
                    SetFocusOffUi();
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Type_0 shows the focused part with the icon at the midpoint size, and Type_1 completes
        /// the focused layout.
        /// </summary>
        public void SetUi(ClearFocusOnAnimationUiType type)
        {
            switch (type)
            {
                case ClearFocusOnAnimationUiType.Type_0:
                    SetChapterIconSize((_chapterIconMinSize + _chapterIconMaxSize) / 2);
                    _notFocusedParts.SetActive(false);
                    _focusedParts.SetActive(true);
                    break;
                case ClearFocusOnAnimationUiType.Type_1:
                    SetFocusOnUi();
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        public enum FocusOffAnimationUiType
        {
            Type_0,
            Type_1,
            Type_2,
            Type_3,
            Type_4
        }

        public enum FocusOnAnimationUiType
        {
            Type_0,
            Type_1,
            Type_2
        }

        public enum EntranceAnimationUiType
        {
            Type_0,
            Type_1,
            Type_2,
        }

        public enum ClearAnimationUiType
        {
            Type_0,
            Type_1
        }

        public enum ClearFocusOffAnimationUiType
        {
            Type_0,
            Type_1,
            Type_2,
            Type_3,
            Type_4,
            Type_5,
            Type_6
        }

        public enum ClearFocusOnAnimationUiType
        {
            Type_0,
            Type_1,
        }
    }

    public class ChapterObjectClearAnimation : MonoBehaviour
    {
        /// <summary>
        /// One shared 0.02-second wait is reused by every step. The steps advance at 50 per second
        /// whatever the real frame rate is.
        /// </summary>
        private static readonly WaitForSeconds WAIT_FOR_FRAME = new WaitForSeconds(1f / 50);

        /// <summary>
        /// Set by Init; every other member dereferences it.
        /// </summary>
        private ChapterObject _chapterObject;

        public void Init(ChapterObject chapterObject)
        {
            _chapterObject = chapterObject;
        }

        // 演出準備
        public void Prepare()
        {
            _chapterObject.SetUi(ChapterObject.ClearAnimationUiType.Type_0);
        }

        public IEnumerator PlayClearCoroutine(GameObject clearEffect)
        {
            // The clear effect attaches to the clear label, which is enabled only after 0.45
            // seconds, so the effect starts before the label shows.
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SE_MAP_CHAPTER_SELECT_CLEAR);
            _chapterObject.AttachAndPlayClearEffect(clearEffect);
            yield return new WaitForSeconds(0.45f);
            _chapterObject.SetUi(ChapterObject.ClearAnimationUiType.Type_1);
        }

        public IEnumerator PlayFocusOffCoroutine()
        {
            // Thirteen waits in total, about 0.26 seconds. The panel shrinks at 0.02 s and the
            // parts swap at 0.04 s. The line grows at 0.18, 0.20 and 0.22 s, the icon shrinks at
            // 0.24 s, and the unfocused layout is set at 0.26 s.
            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_0);

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_1);

            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_2);

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_3);

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_4);

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_5);

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOffAnimationUiType.Type_6);
        }

        public IEnumerator PlayFocusOnCoroutine(GameObject focusEffect, System.Action<int> centerOnFunc, System.Action focusChangeFunc)
        {
            // The centering callback gets 1, 5 and 20 at about 0.12, 0.16 and 0.22 seconds. The
            // focus effect starts together with the first call.
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            centerOnFunc.Call(1);
            _chapterObject.AttachAndPlayFocusEffect(focusEffect);

            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            centerOnFunc.Call(5);

            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            centerOnFunc.Call(20);

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOnAnimationUiType.Type_0);

            // At about 0.24 s the focused part appears, with the lock sound for locked chapters
            // and the select sound otherwise. focusChangeFunc then runs, and the final focused
            // layout is set at 0.26 s.
            var seType = _chapterObject.ChapterData.IsLocked ? Se.TYPE.SE_MAP_CHAPTER_LOCK : Se.TYPE.SE_MAP_CHAPTER_SELECT;
            GameMgr.GetIns().GetSoundMgr().PlaySe(seType);
            focusChangeFunc.Call();

            yield return WAIT_FOR_FRAME;
            _chapterObject.SetUi(ChapterObject.ClearFocusOnAnimationUiType.Type_1);
        }
    }
}
