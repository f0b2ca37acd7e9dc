/*
 * Plays the focus-off and focus-on sequences of a chapter object by stepping its UI through staged
 * types, with short pauses between stages. Only one sequence runs at a time: each public play
 * method first calls Stop on the coroutine held in _focusAnimationCoroutine, and the completion
 * lambda clears that handle. Focus-on also starts a separate sound coroutine that is not tracked,
 * so Stop does not cancel it. Focus-on also attaches the given focus effect. Init must be called
 * first.
 */
using System.Collections;
using System;
using UnityEngine;
using Cute;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    public class ChapterObjectFocusAnimation : MonoBehaviour
    {
        private static readonly WaitForSeconds WAIT_FOR_FRAME = new WaitForSeconds(0.02f);

        private ChapterObject _chapterObject;

        /// <summary>
        /// Holds the running sequence, or null when idle. Stop uses it to cancel an unfinished
        /// sequence.
        /// </summary>
        private Coroutine _focusAnimationCoroutine;

        public void Init(ChapterObject chapterObject)
        {
            _chapterObject = chapterObject;
        }

        public void PlayFocusOff()
        {
            Stop();
            // The lambda clears the handle when the sequence completes, so a later Stop does not
            // act on a finished coroutine.
            _focusAnimationCoroutine = StartCoroutine(PlayFocusOffCoroutine(() => _focusAnimationCoroutine = null));
        }

        public void PlayFocusOn(GameObject focusEffect, float seDelaySeconds, Action finishCallback)
        {
            Stop();
            _focusAnimationCoroutine = StartCoroutine(PlayFocusOnCoroutine(focusEffect, seDelaySeconds,
                () =>
                {
                    _focusAnimationCoroutine = null;
                    // If this sequence is stopped by a later play call, neither this lambda nor
                    // the caller's finishCallback runs.
                    finishCallback.Call();
                }));
        }

        private IEnumerator PlayFocusOffCoroutine(Action finishCallback)
        {
            _chapterObject.SetUi(ChapterObject.FocusOffAnimationUiType.Type_0);
            // The focus-off steps use five short waits in all, including two in a row before
            // Type_3.
            yield return WAIT_FOR_FRAME;

            _chapterObject.SetUi(ChapterObject.FocusOffAnimationUiType.Type_1);
            yield return WAIT_FOR_FRAME;

            _chapterObject.SetUi(ChapterObject.FocusOffAnimationUiType.Type_2);
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;

            _chapterObject.SetUi(ChapterObject.FocusOffAnimationUiType.Type_3);
            yield return WAIT_FOR_FRAME;

            _chapterObject.SetUi(ChapterObject.FocusOffAnimationUiType.Type_4);

            finishCallback.Call();
        }

        private IEnumerator PlayFocusOnCoroutine(GameObject focusEffect, float seDelaySeconds, Action finishCallback)
        {
            // The sound has its own coroutine, so its delay runs alongside the UI steps.
            StartCoroutine(PlayFocusChangeSeCoroutine(seDelaySeconds));

            _chapterObject.SetUi(ChapterObject.FocusOnAnimationUiType.Type_0);
            _chapterObject.AttachAndPlayFocusEffect(focusEffect);

            // Four short waits hold stage Type_0 while the effect starts, before Type_1.
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;
            yield return WAIT_FOR_FRAME;

            _chapterObject.SetUi(ChapterObject.FocusOnAnimationUiType.Type_1);

            yield return WAIT_FOR_FRAME;

            _chapterObject.SetUi(ChapterObject.FocusOnAnimationUiType.Type_2);

            finishCallback.Call();
        }

        private void Stop()
        {
            if (_focusAnimationCoroutine != null)
            {
                StopCoroutine(_focusAnimationCoroutine);
                _focusAnimationCoroutine = null;
            }
        }

        private IEnumerator PlayFocusChangeSeCoroutine(float delaySeconds)
        {
            // A delay of zero or less plays the sound at once, with no wait.
            if (delaySeconds > 0)
            {
                yield return new WaitForSeconds(delaySeconds);
            }
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SE_MAP_CHAPTER_SELECT_FOCUS_CHANGE);
        }
    }
}
