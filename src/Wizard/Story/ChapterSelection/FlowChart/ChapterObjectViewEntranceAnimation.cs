/*
 * Sequences the entrance of the whole view. Prepare centers on and focuses the chosen chapter and
 * readies every chapter object. PlayCoroutine disables input and waits, then starts each first
 * half from the last object to the first, one every 0.06 seconds, and waits for all of them. It
 * then starts every second half without waiting on them, plays the focused chapter's focus-on
 * animation, and re-enables colliders after a final delay.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    public class ChapterObjectViewEntranceAnimation : MonoBehaviour
    {
        private const float START_DELAY = 1.5f;
        private const float FIRST_HALF_INTERVAL = 0.06f;
        private const float SECOND_HALF_START_DELAY = 0.07f;
        private const float FINISH_DELAY = 0.2f;

        private ChapterObjectView _view;
        private IReadOnlyList<ChapterObject> _allChapterObjects;
        private ChapterObject _focusChapterObject;

        public void Prepare(ChapterObjectView view, IReadOnlyList<ChapterObject> allChapterObjects,
            ChapterObject focusChapterObject)
        {
            _view = view;
            _allChapterObjects = allChapterObjects;
            _focusChapterObject = focusChapterObject;

            view.CenterOnInstantly(focusChapterObject);
            view.ChangeFocus(focusChapterObject);

            foreach (var chapterObject in allChapterObjects)
            {
                chapterObject.PrepareEntranceAnimation();
            }
        }

        public IEnumerator PlayCoroutine(GameObject focusEffect)
        {
            _view.SetAllCollidersEnable(false);

            yield return new WaitForSeconds(START_DELAY);

            var allCount = _allChapterObjects.Count;
            // The counter starts at the object count, and each first-half callback lowers it by
            // one. With 5 objects, the starts alone take about 0.3 seconds.
            var waitCount = allCount;
            for (var i = allCount - 1; i >= 0; i--)
            {
                StartCoroutine(_allChapterObjects[i].PlayEntranceFirstHalfAnimationCoroutine(() => waitCount--));
                yield return new WaitForSeconds(FIRST_HALF_INTERVAL);
            }
            while (waitCount > 0)
            {
                yield return null;
            }

            foreach (var chapterObject in _allChapterObjects)
            {
                // No callback is passed, so the second halves are not awaited. Only
                // SECOND_HALF_START_DELAY passes before the focus-on starts.
                StartCoroutine(chapterObject.PlayEntranceSecondHalfAnimationCoroutine(null));
            }

            yield return new WaitForSeconds(SECOND_HALF_START_DELAY);

            var isFinished = false;
            // The focus-change sound is delayed 0.2 seconds. The loop waits for this animation's
            // completion callback.
            _focusChapterObject.PlayFocusOnAnimation(focusEffect, 0.2f, () => isFinished = true);
            while (!isFinished)
            {
                yield return null;
            }

            yield return new WaitForSeconds(FINISH_DELAY);
            _view.SetAllCollidersEnable(true);
        }
    }
}
