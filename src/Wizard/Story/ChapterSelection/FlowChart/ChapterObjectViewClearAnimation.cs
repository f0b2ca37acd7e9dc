/*
 * Runs the clear sequence for one cleared chapter and, when there is a next chapter, hands focus
 * to it. PrepareCoroutine snaps the view to the cleared chapter, gives it focus, prepares its
 * clear UI, and loads a clear effect chosen by the chapter's IsCleared flag. PlayCoroutine must
 * come after it, because it relies on the view, objects and effect stored there. All colliders
 * stay disabled for the whole play and are enabled again after a final pause. The loaded effect
 * assets are released on destroy.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using static Cute.Toolbox;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    public class ChapterObjectViewClearAnimation : MonoBehaviour
    {
        private readonly List<string> _loadedAssets = new List<string>();

        private ChapterObjectView _view;
        private ChapterObject _clearedChapterObject;
        private ChapterObject _nextChapterObject;

        private GameObject _clearEffect;

        private void OnDestroy()
        {
            UnloadAssets();
        }

        private void UnloadAssets()
        {
            ResourcesManager.RemoveAssetGroup(_loadedAssets);
            _loadedAssets.Clear();
        }

        public IEnumerator PrepareCoroutine(ChapterObjectView view, ChapterObject clearedChapterObject,
            ChapterObject nextChapterObject)
        {
            _view = view;
            _clearedChapterObject = clearedChapterObject;
            _nextChapterObject = nextChapterObject;

            view.CenterOnInstantly(clearedChapterObject);
            view.ChangeFocus(clearedChapterObject);

            clearedChapterObject.PrepareClearAnimation();

            // A chapter whose data reports it cleared gets the first effect, and any other chapter
            // gets the second.
            var clearEffectName = clearedChapterObject.ChapterData.IsCleared ? "cmn_ui_clear_1" : "cmn_ui_clear_2";
            yield return EffectMgr.LoadAndInstantiate2dEffectCoroutine(clearEffectName,
                (createdEffect, loadedAssets) =>
                {
                    _clearEffect = createdEffect;
                    _loadedAssets.AddRange(loadedAssets);
                });
        }

        public IEnumerator PlayCoroutine(GameObject focusEffect)
        {
            _view.SetAllCollidersEnable(false);

            // Input is already blocked during this 1.5 second pause before the clear animation.
            yield return new WaitForSeconds(1.5f);

            yield return _clearedChapterObject.PlayClearAnimationCoroutine(_clearEffect);

            if (_nextChapterObject != null)
            {
                // Both coroutines add one before they start and remove one when they finish. The
                // loop waits for both the focus-off of the cleared chapter and the focus-on of the
                // next one.
                var animationCount = 0;

                animationCount++;
                StartCoroutine(_clearedChapterObject.PlayClearFocusOffAnimationCoroutine(() => animationCount--));

                animationCount++;
                // The next chapter's coroutine controls the centering strength through this
                // lambda, and it decides when focus moves to it.
                StartCoroutine(_nextChapterObject.PlayClearFocusOnAnimationCoroutine(focusEffect, strength =>
                    _view.CenterOn(_nextChapterObject, strength), () => _view.ChangeFocus(_nextChapterObject),
                    () => animationCount--));

                while (animationCount > 0)
                {
                    yield return null;
                }
            }
            else
            {
                // クリア時に引き継がれるべきフォーカス中のエフェクトの再生
                _clearedChapterObject.AttachAndPlayFocusEffect(focusEffect);
            }

            // A short pause before clicks are accepted again.
            yield return new WaitForSeconds(0.2f);
            _view.SetAllCollidersEnable(true);
        }
    }
}
