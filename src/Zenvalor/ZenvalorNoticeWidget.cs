/*
 * Small pop-up that shows either a looping sound icon or a text notice, then hides itself after a
 * timeout. Setting state shows the matching child, hides the other, and deactivates the whole
 * object on Idle. PlaySound and PlayNotice each start a countdown coroutine. A serial number
 * ensures only the newest countdown can return the widget to Idle.
 */
using System.Collections;
using UnityEngine;

namespace Zenvalor
{
    public class ZenvalorNoticeWidget : MonoBehaviour
    {
        public enum CurrentState
        {
            Idle,
            Sound,
            Notice,
            /// <summary>
            /// Amount has no branch in OnStateChange, so both children are hidden while the object
            /// stays active.
            /// </summary>
            Amount
        }

        [SerializeField] private UISprite bgObj;
        [SerializeField] private GameObject soundObj;
        [SerializeField] private UISprite spr_Sound;
        [SerializeField] private GameObject noticeObj;
        [SerializeField] private UILabel lbl_NoticeInfo;

        /// <summary>
        /// Frame sprite names that Update cycles through while the state is Sound.
        /// </summary>
        private string[] soundImages = new string[]
        {
            "home_icon_shengyin_00", "home_icon_shengyin_01", "home_icon_shengyin_02", "home_icon_shengyin_03"
        };
        private float interval = 0.2f;

        private CurrentState _state;
        public CurrentState state
        {
            get
            {
                return _state;
            }
            private set
            {
                _state = value;
                OnStateChange();
            }
        }

        private int soundIndex = 0;
        private float cntTime = 0;
        /// <summary>
        /// Incremented by each countdown; a countdown that sees a different value has been
        /// superseded.
        /// </summary>
        private int fadeSerial = 0;

        void Start()
        {
            UIManager.GetInstance().AttachAtlas(this.gameObject);
            // If nothing was played before Start, the widget starts hidden.
            if (state == CurrentState.Idle)
            {
                gameObject.SetActive(false);
            }
        }

        void Update()
        {
            if (state == CurrentState.Sound)
            {
                cntTime += Time.deltaTime;
                // Advances one frame each time more than 0.2 s has passed, wrapping from 03 back
                // to 00. The leftover time is dropped rather than carried over.
                if (cntTime > interval)
                {
                    cntTime = 0;
                    soundIndex = (soundIndex + 1) % soundImages.Length;
                    spr_Sound.spriteName = soundImages[soundIndex];
                }
            }
        }

        public void AttachParent(Transform parent, Vector3 offset)
        {
            if (parent == null)
            {
                return;
            }
            this.gameObject.transform.parent = parent;
            // The widget takes the parent's layer and a clean local transform, so offset alone
            // places it.
            this.gameObject.layer = parent.gameObject.layer;
            this.gameObject.transform.localScale = Vector3.one;
            this.gameObject.transform.localRotation = Quaternion.identity;
            this.gameObject.transform.localPosition = offset;
        }

        private void OnStateChange()
        {
            // Both children are hidden first, so at most one is visible afterwards.
            this.noticeObj.SetActive(false);
            this.soundObj.SetActive(false);
            switch (_state)
            {
                case CurrentState.Idle:
                    // Deactivating the object also stops its running coroutines.
                    gameObject.SetActive(false);
                    break;
                case CurrentState.Sound:
                    this.soundObj.SetActive(true);
                    break;
                case CurrentState.Notice:
                    this.noticeObj.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Restarts the icon animation from frame 00. The widget hides after fadeoutTime seconds
        /// unless another state or a newer play comes first.
        /// </summary>
        public void PlaySound(float fadeoutTime = 1.8f)
        {
            gameObject.SetActive(true);
            soundIndex = 0;
            state = CurrentState.Sound;

            // Earlier fade coroutines keep running, but only the most recently started one may
            // close the pop-up.
            StartCoroutine(Co_FadeOut(state, fadeoutTime));
        }

        public void PlayNotice(string text, float fadeoutTime = 1.8f)
        {
            gameObject.SetActive(true);
            lbl_NoticeInfo.text = text;
            state = CurrentState.Notice;
            StartCoroutine(Co_FadeOut(state, fadeoutTime));
        }

        /// <summary>
        /// 倒计时消失
        /// </summary>
        private IEnumerator Co_FadeOut(CurrentState closeState, float time)
        {
            // Checks every 0.1 s, so the default 1.8 s gives about 18 waits before Idle. A state
            // change, or a newer countdown taking the serial, ends this one early. For example,
            // PlayNotice 0.5 s after PlaySound gets serial 2, so the sound countdown exits and the
            // notice closes 1.8 s after it started.
            int serial = ++fadeSerial;
            while (time > 0f)
            {
                if (closeState != state || serial != fadeSerial)
                {
                    yield break;
                }
                yield return new WaitForSeconds(0.1f);
                time -= 0.1f;
            }
            // Checked again after the loop, so a countdown started during the last wait is not cut
            // short.
            if (serial != fadeSerial)
            {
                yield break;
            }
            state = CurrentState.Idle;
        }

        public void ForceHide()
        {
            // Stopping coroutines first means no countdown is left to fire after the forced hide.
            StopAllCoroutines();
            state = CurrentState.Idle;
            gameObject.SetActive(false);
        }

        void OnDisable()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Editor context-menu entry. It sets Sound without activating the object or starting a
        /// countdown.
        /// </summary>
        [ContextMenu("ChangeToSound")]
        public void ChangeToSound()
        {
            state = CurrentState.Sound;
        }
    }
}
