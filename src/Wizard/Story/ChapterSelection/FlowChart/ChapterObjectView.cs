/*
 * Builds and runs the scrolling row of chapter objects for a story chapter flow chart.
 * InitCoroutine loads the header textures and a shared focus effect. It then creates one child per
 * chapter data in list order, lays them out, links them with connection lines, and settles titles
 * and focus-off UI over two frames. The focused object lives in _focusedChapterObject. When the
 * scroll view centers a child, the focus animations and the focus-change callback run. A click is
 * forwarded only when it hits the focused object. The entrance and clear animation components call
 * back into CenterOn, ChangeFocus and SetAllCollidersEnable.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Cute;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    using static Cute.Toolbox;

    public class ChapterObjectView : MonoBehaviour
    {
        private static readonly string CHAPTER_OBJECT_BASE_NAME = "Chapter ";
        private static readonly string FOCUS_EFFECT_NAME = "scn_chapterselect_icon_1";
        /// <summary>
        /// A large spring strength that CenterOnInstantly passes to CenterOn, so the jump to a
        /// chapter is near immediate.
        /// </summary>
        private static readonly int INSTANTLY_CENTER_ON_SPRING_STRENGTH = 1000;

        [SerializeField] private UIGrid _grid;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private UICenterOnChild _centerOnChild;
        [SerializeField] private ChapterObject _chapterObjectPrefab;
        [SerializeField] private ChapterObjectViewEntranceAnimation _entranceAnimation;
        [SerializeField] private ChapterObjectViewClearAnimation _clearAnimation;

        /// <summary>
        /// Asset paths from the header load and the effect load, released together in UnloadAssets.
        /// </summary>
        private readonly List<string> _loadedAssets = new List<string>();

        private ChapterObject[] _chapterObjects;
        private BoxCollider[] _allColliders;
        private ChapterObject _focusedChapterObject;
        private GameObject _focusEffect;

        private Action<StoryChapterData> _focusChangeCallback;
        private Action<StoryChapterData> _chapterSelectCallback;

        /// <summary>
        /// True only while CenterOn runs, so that centering started by this class does not trigger
        /// OnCenterChapterObject's focus update.
        /// </summary>
        private bool _isUsedCenterOn = false;

        private void OnDestroy()
        {
            UnloadAssets();
        }

        private void UnloadAssets()
        {
            ResourcesManager.RemoveAssetGroup(_loadedAssets);
            _loadedAssets.Clear();
        }

        public IEnumerator InitCoroutine(IReadOnlyList<StoryChapterData> chapterDatas,
            Func<int, string> chapterTitleGetFunc, Action<StoryChapterData> focusChangeCallback,
            Action<StoryChapterData> chapterSelectCallback, Action finishCallback)
        {
            _focusChangeCallback = focusChangeCallback;
            _chapterSelectCallback = chapterSelectCallback;

            // Distinct removes repeated background ids, so chapters that share one are loaded
            // once. For example, ids 3, 3 and 5 give two paths.
            var chapterHeaderPaths = chapterDatas
                .Select(x => GetChapterHeaderTexturePath(x.ChapterButtonBgId, false))
                .Distinct()
                .ToList();
            yield return ResourcesManager.LoadAssetGroupAsync(chapterHeaderPaths, () =>
            {
                // The paths are recorded in the completion callback, so only a group that was
                // loaded gets removed later.
                _loadedAssets.AddRange(chapterHeaderPaths);
            }, true);

            yield return EffectMgr.LoadAndInstantiate2dEffectCoroutine(FOCUS_EFFECT_NAME, (createdEffect, loadedAssets) =>
            {
                _focusEffect = createdEffect;
                _loadedAssets.AddRange(loadedAssets);
            });

            // With zero or one chapter, scrolling is turned off.
            _scrollView.enabled = chapterDatas.Count > 1;
            _centerOnChild.onCenter = go => OnCenterChapterObject(go);

            _chapterObjects =
                CreateChapterObjects(_grid.gameObject, _chapterObjectPrefab, chapterDatas, chapterTitleGetFunc,
                    OnClickChapterObject);
            _grid.Reposition();
            // The colliders are gathered after the children exist, including inactive ones, so
            // SetAllCollidersEnable reaches every chapter's collider.
            _allColliders = gameObject.GetComponentsInChildren<BoxCollider>(true);

            // This runs after all the objects exist, because each line looks up the object for its
            // next chapter id.
            SetConnectionLines();

            yield return null; // エフェクトを設定後に、各ChapterObjectのUiを完全に更新できる想定で1回待つ

            foreach (var chapterObject in _chapterObjects)
            {
                chapterObject.UpdateChapterTitleMarqueeWidth();
            }

            yield return null; // UpdateChapterTitleMarqueeWidthで描画の更新が走る想定で1回待つ

            foreach (var chapterObject in _chapterObjects)
            {
                chapterObject.SetFocusOffUi();
            }

            finishCallback.Call();
        }

        private static ChapterObject[] CreateChapterObjects(GameObject parent, ChapterObject prefab,
            IReadOnlyList<StoryChapterData> chapterDatas, Func<int, string> chapterTitleGetFunc,
            Action<ChapterObject> clickCallback)
        {
            var count = chapterDatas.Count;
            var chapterObjects = new ChapterObject[count];
            for (var i = 0; i < count; i++)
            {
                // Each object is added under the grid, and the array keeps the order of
                // chapterDatas.
                var chapterObject =
                    (chapterObjects[i] = NGUITools.AddChild(parent, prefab.gameObject).GetComponent<ChapterObject>());

                var chapterData = chapterDatas[i];

                var headerTexturePath = GetChapterHeaderTexturePath(chapterData.ChapterButtonBgId, true);
                var headerTextrue = ResourcesManager.LoadObject(headerTexturePath, true) as Texture;

                var chapterTitle = chapterTitleGetFunc.Call(chapterData.ChapterId);

                // Produces a name such as "Chapter 12". OnCenterChapterObject checks for this
                // prefix.
                chapterObject.name = string.Format("{0}{1}", CHAPTER_OBJECT_BASE_NAME, chapterData.ChapterId);
                chapterObject.Init(chapterData, headerTextrue, chapterTitle, clickCallback);
            }
            return chapterObjects;
        }

        private ChapterObject FindChapterObject(int? chapterId)
        {
            if (chapterId == null)
            {
                return null;
            }
            // Gives null when no object has the id. SingleOrDefault throws if two objects share
            // one.
            return _chapterObjects.SingleOrDefault(x => x.ChapterData.ChapterId == chapterId);
        }

        private void SetConnectionLines()
        {
            foreach (var chapterObject in _chapterObjects)
            {
                var nextChapterObject = FindChapterObject(chapterObject.ChapterData.NextChapterId);
                // Null when there is no next chapter object; otherwise the next chapter's locked
                // state.
                var nextIsLocked = nextChapterObject != null ? nextChapterObject.ChapterData.IsLocked : (bool?)null;
                chapterObject.SetNextConnectionLine(nextIsLocked);
            }
        }

        public void CenterOn(ChapterObject chapterObject, int springStrength)
        {
            _isUsedCenterOn = true;
            // The spring strength is changed only for this call and then put back, so later
            // user-driven centering uses the serialized strength.
            var tmpSpringStrength = _centerOnChild.springStrength;
            _centerOnChild.springStrength = springStrength;
            _centerOnChild.CenterOn(chapterObject.transform);
            _centerOnChild.springStrength = tmpSpringStrength;
            _isUsedCenterOn = false;
        }

        public void CenterOnInstantly(ChapterObject chapterObject)
        {
            CenterOn(chapterObject, INSTANTLY_CENTER_ON_SPRING_STRENGTH);
        }

        // UIGrid.RepositionCoroutineのcenterOnで取得したセルの子、またはUICenterOnChild.CenterOnのpanelTransform.GetChildで取得したセルの直接の子がコールバックを呼ぶ想定とし、
        // そのセルの直接の子のChapterObjectで実際の処理を行う
        private void OnCenterChapterObject(GameObject go)
        {
            // 自身でCenterOnを行った場合は、センターされたChapterObjectへのフォーカスの更新は不要
            if (_isUsedCenterOn)
            {
                return;
            }

            // An object whose name has the chapter prefix is the ChapterObject itself. Any other
            // object is assumed to sit two levels below one.
            var chapterObject = go.name.StartsWith(CHAPTER_OBJECT_BASE_NAME) ? go.GetComponent<ChapterObject>() : go.transform.parent.parent.GetComponent<ChapterObject>();

            // 選択中のものが変わっていない場合はフォーカスの更新はしないように弾く
            if (chapterObject == _focusedChapterObject)
            {
                return;
            }

            // The previous focus, if any, animates off before the new one animates on. The new
            // object is recorded after that.
            if (_focusedChapterObject != null)
            {
                _focusedChapterObject.PlayFocusOffAnimation();
            }
            chapterObject.PlayFocusOnAnimation(_focusEffect);

            ChangeFocus(chapterObject);
        }

        /// <summary>
        /// Records the focus and notifies the callback without playing any focus animation. The
        /// entrance and clear animations use it for that.
        /// </summary>
        public void ChangeFocus(ChapterObject chapterObject)
        {
            _focusedChapterObject = chapterObject;
            _focusChangeCallback.Call(chapterObject.ChapterData);
        }

        private void OnClickChapterObject(ChapterObject chapterObject)
        {
            // クリックされたものが現在の選択中のものと一致する時のみ、遷移先への処理をコールする
            if (chapterObject == _focusedChapterObject)
            {
                // Only a click on the focused chapter goes on to selection. A click on another
                // chapter does nothing here.
                _chapterSelectCallback.Call(chapterObject.ChapterData);
            }
        }

        public void PrepareEntranceAnimation(int focusChapterId)
        {
            // The object to focus is looked up by id among the objects created in InitCoroutine.
            _entranceAnimation.Prepare(this, _chapterObjects, FindChapterObject(focusChapterId));
        }

        public IEnumerator PlayEntranceAnimationCoroutine()
        {
            yield return _entranceAnimation.PlayCoroutine(_focusEffect);
        }

        public IEnumerator PrepareClearAnimationCoroutine(ClearAnimationInfo animationInfo)
        {
            yield return _clearAnimation.PrepareCoroutine(this, FindChapterObject(animationInfo.ClearedChapterId),
                FindChapterObject(animationInfo.NextChapterId));
        }

        public IEnumerator PlayClearAnimationCoroutine()
        {
            yield return _clearAnimation.PlayCoroutine(_focusEffect);
        }

        /// <summary>
        /// Acts only on the colliders gathered during InitCoroutine.
        /// </summary>
        public void SetAllCollidersEnable(bool isEnable)
        {
            foreach (var boxCollider in _allColliders)
            {
                boxCollider.enabled = isEnable;
            }
        }

        /// <summary>
        /// The id is formatted into an asset name, and isFetch is passed through. The load path
        /// uses false, and creation uses true.
        /// </summary>
        private static string GetChapterHeaderTexturePath(int id, bool isFetch)
        {
            var assetTypePath = string.Format("story_chapter_header_{0}", id);
            return ResourcesManager.GetAssetTypePath(assetTypePath,
                Cute.ResourcesManager.AssetLoadPathType.StoryChapterHeader, isFetch);
        }
    }
}
