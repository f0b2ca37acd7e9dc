/*
 * Drives one story item popup. It fades a CanvasGroup in or out, sets the item sprite and X
 * position, and switches the attached EffectManager. Each new fade stops the running iTween and
 * the pending callback coroutine, so the most recent Show or Hide always wins. Show turns the
 * effects on only after the fade-in ends, while Hide turns them off before the fade-out starts.
 * Init snaps alpha to 0, clears the sprite and resets the effects.
 */
using System;
using System.Collections;
using Cute;
using static Cute.Toolbox;
using UnityEngine;
using UnityEngine.UI;

namespace Wizard.ScenarioItemWindow
{
    public class ItemWindow : MonoBehaviour
    {
        /// <summary>
        /// These are the fade durations in seconds used when Show or Hide is asked to fade; a false
        /// argument uses 0, which switches instantly.
        /// </summary>
        static readonly float FadeInTimeSec  = 0.2f;
        static readonly float FadeOutTimeSec = 0.1f;

        [SerializeField]
        CanvasGroup   _canvasGroup;

        [SerializeField]
        Image         _itemImage;

        [SerializeField]
        EffectManager _effectManager;

        public EffectManager EffectManager => _effectManager;
        
        /// <summary>
        /// Holds the delayed fade-finish callback so the next Fade can cancel it.
        /// </summary>
        Coroutine _fadeWaitCoroutine;

        public void Init()
        {
            SetPosX(0);
            // A duration of 0 sets alpha at once and skips iTween, so the window starts fully
            // hidden.
            FadeOut(0);

            _itemImage.sprite = null;

            _effectManager.Init();
            _effectManager.gameObject.SetActive(false);
        }

        /// <summary>
        /// 表示する
        /// </summary>
        public void Show(bool isFadeIn)
        {
            float fadeTimeSec = isFadeIn ? FadeInTimeSec : 0;
            // The effects appear after the fade-in. If Hide comes during the fade, Fade stops this
            // pending callback, so the effects are not re-enabled after hiding.
            FadeIn(fadeTimeSec, () => _effectManager.gameObject.SetActive(true));
        }

        /// <summary>
        /// 隠す
        /// </summary>
        public void Hide(bool isFadeOut)
        {
            // Effects switch off at once, before the fade-out begins.
            _effectManager.gameObject.SetActive(false);

            float fadeTimeSec = isFadeOut ? FadeOutTimeSec : 0;
            FadeOut(fadeTimeSec);
        }

        /// <summary>
        /// アイテム画像を設定
        /// </summary>
        public void SetItemImage(string fileName)
        {
            // The file name is turned into a StoryItem asset path before the sprite is loaded.
            _itemImage.sprite =
                Cute.Toolbox.ResourcesManager.LoadObject<Sprite>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(fileName, Cute.ResourcesManager.AssetLoadPathType.StoryItem));
        }

        /// <summary>
        /// アイテムX座標を設定
        /// </summary>
        public void SetPosX(float x)
        {
            // This sets world-space X and keeps the current Y and Z.
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }

        /// <summary>
        /// 徐々に不透明にする
        /// </summary>
        /// <remarks>
        /// timeSec 0 の場合は即時切り替え
        /// </remarks>
        void FadeIn(float timeSec, Action finishCallback = null)
        {
            Fade(1, timeSec, finishCallback);
        }

        /// <summary>
        /// 徐々に透明にする
        /// </summary>
        /// <remarks>
        /// timeSec 0 の場合は即時切り替え
        /// </remarks>
        void FadeOut(float timeSec, Action finishCallback = null)
        {
            Fade(0, timeSec, finishCallback);
        }

        /// <summary>
        /// 徐々に変更
        /// </summary>
        /// <remarks>
        /// timeSec 0 の場合は即時切り替え
        /// </remarks>
        void Fade(float toAlpha, float timeSec, Action finishCallback)
        {
            // フェード中にフェードすると挙動がおかしくなるので止める
            iTween.Stop(gameObject);
            // This calls the ref overload below, which also sets the field to null.
            this.StopCoroutine(ref _fadeWaitCoroutine);
            
            // A zero or negative duration applies alpha and the callback at once. For example,
            // Show(false) makes the window opaque and enables the effects in the same frame.
            if (timeSec <= 0)
            {
                SetCanvasGroupAlpha(toAlpha);
                finishCallback.Call();
            }
            else
            {
                // The tween starts from the current alpha, so a fade that interrupts another
                // continues from where it stopped. For example, Hide(true) at alpha 0.5 goes from
                // 0.5 to 0 over 0.1 s. iTween calls the onupdate method by name.
                iTween.ValueTo(gameObject, iTween.Hash("from", _canvasGroup.alpha, "to", toAlpha, "time", timeSec, "onupdate", "SetCanvasGroupAlpha"));

                if (finishCallback != null)
                {
                    // The callback uses a separate timer of the same length, because the tween
                    // here has no completion hook.
                    _fadeWaitCoroutine = StartCoroutine(ExecuteDelaySecondsCoroutine(timeSec, finishCallback));
                }
            }
        }

        /// <summary>
        /// CanvasGPを制御
        /// </summary>
        void SetCanvasGroupAlpha(float alpha)
        {
            // iTween calls this through the "onupdate" name string in Fade, so renaming it stops
            // the fades from changing alpha.
            _canvasGroup.alpha = alpha;
        }

        /// <summary>
        /// 指定秒数待ってからコールバック
        /// </summary>
        static IEnumerator ExecuteDelaySecondsCoroutine(float timeSec, Action callback)
        {
            // WaitForSeconds uses scaled time.
            yield return new WaitForSeconds(timeSec);

            callback();
        }

        /// <summary>
        /// コルーチンを中断する（コルーチンがnullの場合は何もしない）
        /// </summary>
        void StopCoroutine(ref Coroutine coroutine)
        {
            // Setting the field to null lets a later Fade tell that no callback is pending.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }
    }
}
