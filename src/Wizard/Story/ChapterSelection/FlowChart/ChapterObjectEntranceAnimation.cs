/*
 * Plays one chapter object's two-part entrance. Awake leaves everything visible with the tweens
 * disabled. Prepare hides the root and the not-focused parts and sets UI stage Type_0. The first
 * half runs the root position tween and the root alpha tween at once, and waits until both report
 * completion. The second half switches the UI to Type_1, pauses briefly, and fades in the
 * not-focused parts before setting Type_2. Init must supply the chapter object before Prepare or
 * the second half, because both call SetUi on it.
 */
using System.Collections;
using System;
using UnityEngine;
using Cute;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    public class ChapterObjectEntranceAnimation : MonoBehaviour
    {
        /// <summary>
        /// One cached wait object, reused for every short pause, so no new WaitForSeconds is
        /// allocated per step.
        /// </summary>
        private static readonly WaitForSeconds WAIT_FOR_FRAME = new WaitForSeconds(0.02f);

        [SerializeField] private UIWidget _rootWidget;
        [SerializeField] private TweenPosition _rootTweenPosition;
        [SerializeField] private TweenAlpha _rootTweenAlpha;
        [SerializeField] private UIWidget _notFocusedPartsWidget;
        [SerializeField] private TweenAlpha _notFocusedPartsTweenAlpha;

        private ChapterObject _chapterObject;

        /// <summary>
        /// The tweens are switched off so that nothing animates on its own until a play coroutine
        /// resets and starts them.
        /// </summary>
        private void Awake()
        {
            _rootWidget.alpha = 1f;
            _rootTweenPosition.enabled = false;
            _rootTweenAlpha.enabled = false;
            _notFocusedPartsWidget.alpha = 1;
            _notFocusedPartsTweenAlpha.enabled = false;
        }

        public void Init(ChapterObject chapterObject)
        {
            _chapterObject = chapterObject;
        }

        public void Prepare()
        {
            _rootWidget.alpha = 0f;
            _notFocusedPartsWidget.alpha = 0f;

            _chapterObject.SetUi(ChapterObject.EntranceAnimationUiType.Type_0);
        }

        // 演出の前半を再生するコルーチン
        public IEnumerator PlayFirstHalfCoroutine()
        {
            // Each tween adds one to the counter before it starts, and its callback removes one.
            // With two tweens, the loop below ends only after both have finished.
            var waitCount = 0;

            waitCount++;
            StartCoroutine(PlayRootTweenPositionCoroutine(() => waitCount--));

            waitCount++;
            StartCoroutine(PlayTweenAlphaCoroutine(_rootTweenAlpha, () => waitCount--));

            while (waitCount > 0)
            {
                yield return null;
            }
        }

        // 演出の後半を再生するコルーチン
        public IEnumerator PlaySecondHalfCoroutine()
        {
            _chapterObject.SetUi(ChapterObject.EntranceAnimationUiType.Type_1);
            // The stage Type_1 UI gets one short pause before the fade begins.
            yield return WAIT_FOR_FRAME;

            var isFinished = false;
            StartCoroutine(PlayTweenAlphaCoroutine(_notFocusedPartsTweenAlpha, () => isFinished = true));

            while (!isFinished)
            {
                yield return null;
            }

            _chapterObject.SetUi(ChapterObject.EntranceAnimationUiType.Type_2);
        }

        private IEnumerator PlayRootTweenPositionCoroutine(Action finishCallback)
        {
            // The start position is the current local position moved by the serialized from.y
            // minus to.y. For example, with from.y -50, to.y 0 and a current y of 100, the tween
            // runs from 50 to 100.
            var fromPos = transform.localPosition;
            fromPos.y = fromPos.y + (_rootTweenPosition.from.y - _rootTweenPosition.to.y);

            var toPos = transform.localPosition;

            // This overwrite keeps from.y minus to.y unchanged, so a later play uses the same
            // vertical offset again.
            _rootTweenPosition.from = fromPos;
            _rootTweenPosition.to = toPos;

            _rootTweenPosition.ResetToBeginning();
            _rootTweenPosition.PlayForward();

            yield return new WaitForSeconds(_rootTweenPosition.duration);

            // After the tween's duration, the value is forced to the end point so the final
            // position is exact.
            _rootTweenPosition.value = toPos;
            finishCallback.Call();
        }

        private static IEnumerator PlayTweenAlphaCoroutine(TweenAlpha tweenAlpha, Action finishCallback)
        {
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();

            yield return new WaitForSeconds(tweenAlpha.duration);

            // The alpha is snapped to its end value after the duration, as with the position
            // tween.
            tweenAlpha.value = tweenAlpha.to;
            finishCallback.Call();
        }
    }
}
