/*
 * Full-screen viewer for a card's art. StartIllustrateShowing sets the texture at 0.8 scale and
 * base size, then grows the height to the screen width with iTween. While any animation flag is
 * set, IsBanControl makes pinch, drag and click do nothing. A two-finger pinch scales the art
 * between 0.8 and 1.5, and a drag moves it and stores a corrective position that OnDragEnd tweens
 * to. A click runs the close chain: position tween, shrink to 0.8, Reset, then
 * OnExitDetailIllustrate. iTween finds callbacks by method-name strings, so renaming one breaks
 * its tween.
 */
using Cute;
using DG.Tweening;
using UnityEngine;
using Wizard;
using static ToolboxGame;
using Debug = UnityEngine.Debug;

namespace Zenvalor
{
    public class ZenvalorDetailIllustrate : MonoBehaviour
    {
        private const int BaseWidth = 468;
        private const int BaseHeight = 578;
        private const int SideBorder = 150;
        /// <summary>
        /// Width-to-height ratio of the base size, about 0.81. OnUpdateAnime uses it, so a height
        /// of 1080 gives a width of (int)(1080 * 0.8097) = 874.
        /// </summary>
        private float _ratio
        {
            get { return 468.0f / 578.0f; }
        }

        /// <summary>
        /// 详细立绘动画中禁止点击
        /// </summary>
        private bool _isAnime;

        private bool _isScaleAnime;

        private bool _isFadeOutAnime;

        private bool _isRecoverAnime;

        private InputMgr _inputMgr;

        /// <summary>
        /// Set by OnTextureMove when an edge went past its limit. OnDragEnd then tweens to
        /// _adjustPos, and OnCompleteRecoverPosition clears both.
        /// </summary>
        private bool _needAdjust;

        private Vector3 _adjustPos;

        [SerializeField] private UITexture _cardDetailTexture;

        /// <summary>
        /// Serves as the opening scale, the lower pinch bound and the scale the close chain shrinks
        /// to.
        /// </summary>
        private float _minScale = 0.8f;

        /// <summary>
        /// Invoked after the close chain has reset and hidden the viewer.
        /// </summary>
        public System.Action OnExitDetailIllustrate { get; set; }

        public void StartIllustrateShowing(Texture tex)
        {
            // Size and scale are reset before the tween, so every showing starts from 468 x 578 at
            // 0.8 scale, even after an earlier zoom.
            _cardDetailTexture.mainTexture = tex;
            gameObject.SetActive(true);
            _cardDetailTexture.width = BaseWidth;
            _cardDetailTexture.height = BaseHeight;
            _cardDetailTexture.transform.localScale = Vector3.one * _minScale;

            // The tween's height target is the screen width in pixels. On a 1920-pixel-wide screen
            // the texture ends 1920 high and 1554 wide.
            var height = Screen.width;
            iTween.ValueTo(this.gameObject,
                iTween.Hash("from", BaseHeight, "to", height, "time", 0.5f, "onupdate", "OnUpdateAnime", "oncomplete",
                    "OnCompleteAnime", "easetype", iTween.EaseType.easeOutQuad));
            // Blocks input and pinch checks until OnCompleteAnime clears it.
            _isAnime = true;
        }

        private void OnUpdateAnime(int height)
        {
            _cardDetailTexture.height = height;
            _cardDetailTexture.width = (int)(height * _ratio);
        }

        private void OnCompleteAnime()
        {
            _isAnime = false;
        }

        void Start()
        {
            // A click closes the viewer and a drag pans the art, but drags are ignored while
            // startPinchCheck is true. Drag end starts any pending position correction.
            UIEventListener.Get(_cardDetailTexture.gameObject).onClick = OnClickCard;
            UIEventListener.Get(_cardDetailTexture.gameObject).onDrag = (go, delta) =>
            {
                if (startPinchCheck)
                {
                    return;
                }
                OnTextureMove(go, delta);
            };
            UIEventListener.Get(_cardDetailTexture.gameObject).onDragEnd = (go) =>
            {
                OnDragEnd();
            };

            _inputMgr = GameManager.GetInputMgr();

            // The viewer starts inactive and pushed back 1000 units on z; StartIllustrateShowing
            // is what shows it.
            gameObject.transform.localPosition = Vector3.back * 1000;
            gameObject.SetActive(false);
        }

        private void Reset()
        {
            // Clears the texture and restores the centre position and scale 1 before hiding.
            // StartIllustrateShowing sets its own size and scale on the next showing.
            if (_cardDetailTexture != null)
            {
                _cardDetailTexture.mainTexture = null;
                _cardDetailTexture.transform.localPosition = Vector3.zero;
                _cardDetailTexture.transform.localScale = Vector3.one;
            }
            gameObject.SetActive(false);
        }

        private bool startPinchCheck;
        private bool donePinchCheck;
        private float pinchStartDeltaMagnitude;

        private void Update()
        {
            // No pinch handling happens while the viewer is hidden or during the opening grow.
            if (!this.gameObject.activeInHierarchy||_isAnime)
            {
                return;
            }

            CheckPinchOut();
        }

        private Vector2 oldPosition1;
        private Vector2 oldPosition2;

        private void CheckPinchOut()
        {
            // Vector2.zero means there is no sample from the previous frame. The first frame of a
            // two-finger touch therefore only records positions, and lifting a finger clears them.
            if (Input.touchCount == 2)
            {
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;

                if(oldPosition1!=Vector2.zero&&oldPosition2!=Vector2.zero)
                {
                    float delta = IsEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2);
                    OnPinchChange(delta);
                }

                oldPosition1 = tempPosition1;
                oldPosition2 = tempPosition2;
            }
            else
            {
                oldPosition1 = Vector2.zero;
                oldPosition2 = Vector2.zero;
            }

            // This block measures the same finger distance again using the stored magnitude. A
            // frame with two touches therefore calls OnPinchChange twice with equal deltas. A
            // stored magnitude of 0 also marks the first frame, which passes 0.
            if (Input.touchCount == 2)
            {
                var touch0 = Input.GetTouch(0);
                var touch1 = Input.GetTouch(1);

                var deltaMagnitude = (touch0.position - touch1.position).magnitude;

                float delta;

                if (pinchStartDeltaMagnitude <= 0)
                {
                    delta = 0;
                }
                else
                {
                    delta = deltaMagnitude - pinchStartDeltaMagnitude;
                }

                pinchStartDeltaMagnitude = deltaMagnitude;

                OnPinchChange(delta);
            }
            else
            {
                pinchStartDeltaMagnitude = 0;
            }
        }

        /// <summary>
        /// Returns how much the distance between the two touches grew, as new minus old. Fingers
        /// moving from 300 to 360 pixels apart give 60, and closing fingers give a negative value.
        /// </summary>
        private float IsEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
        {
            //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
            float leng1 =
                Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
            float leng2 =
                Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
            return leng2 - leng1;
        }

        private void OnPinchChange(float delta)
        {
            if (IsBanControl())
            {
                return;
            }
            // Converts the change in distance to a change in scale at 0.0005 per pixel. A
            // 100-pixel spread adds 0.05, taking 0.80 to 0.85, and the result is clamped to [0.8,
            // 1.5].
            delta *= 0.0005f;
            var scaleTo = Mathf.Clamp(_cardDetailTexture.transform.localScale.x + delta, _minScale, 1.5f);
            _cardDetailTexture.transform.localScale = scaleTo * Vector3.one;
        }

        private void OnUpdateScaleAnime(float val)
        {
            _cardDetailTexture.transform.localScale = val * Vector3.one;
        }

        private void OnCompleteScaleAnime()
        {
            _isScaleAnime = false;
        }

        private void OnClickCard(GameObject go)
        {
            OnCloseDetailIllustrate();
        }

        public void OnCloseDetailIllustrate()
        {
            var target = _cardDetailTexture.gameObject;
            if (IsBanControl())
            {
                return;
            }

            // The card is snapped to the centre first, so the 0.3 s position tween starts from
            // zero. When it completes, the 0.2 s shrink starts.
            target.transform.localPosition = Vector3.zero;
            iTween.ValueTo(this.gameObject,
                iTween.Hash("from", _cardDetailTexture.transform.localPosition, "to", Vector3.zero, "time",
                    0.3f, "onupdate", "OnPositionMove", "oncomplete",
                    "OnPositionMoveComplete", "easetype", iTween.EaseType.easeOutQuad));
        }

        private bool IsBanControl()
        {
            // _isAnime covers the opening grow and _isRecoverAnime covers the drag correction; any
            // flag that is set blocks input.
            if (_isFadeOutAnime || _isAnime || _isScaleAnime || _isRecoverAnime)
            {
                return true;
            }
            return false;
        }

        private void OnPositionMove(Vector3 pos)
        {
            _cardDetailTexture.transform.localPosition = pos;
        }

        private void OnPositionMoveComplete()
        {
            // Shrinks the art back to _minScale; the completion callback resets the viewer and
            // notifies the owner.
            iTween.ValueTo(this.gameObject,
                            iTween.Hash("from", _cardDetailTexture.transform.localScale.x, "to", _minScale, "time",
                                0.2f, "onupdate", "OnUpdateScaleAnime", "oncomplete",
                                "OnCompleteFadeAnime", "easetype", iTween.EaseType.easeOutQuad));
        }

        private void OnCompleteFadeAnime()
        {
            // Reset runs before the callback, so the owner sees the viewer already inactive.
            Reset();
            if (OnExitDetailIllustrate != null)
            {
                OnExitDetailIllustrate();
            }
        }


        private void OnTextureMove(GameObject go, Vector2 delta)
        {
            if(IsBanControl())
            {
                return;
            }
            
            float nowScale = _cardDetailTexture.transform.localScale.x;
            float nowPosX = _cardDetailTexture.transform.localPosition.x;
            float nowPosY = _cardDetailTexture.transform.localPosition.y;

            // Edge values come from localCorners, scaled by the current scale and shifted by the
            // current position.
            float leftBorder = _cardDetailTexture.localCorners[0].y * nowScale + nowPosX;
            float downBorder = _cardDetailTexture.localCorners[2].x * nowScale + nowPosY;
            float rightBorder = _cardDetailTexture.localCorners[2].y * nowScale + nowPosX;
            float upBorder = _cardDetailTexture.localCorners[0].x * nowScale + nowPosY;

            // These use integer division, so a 1081-pixel-wide screen gives 540.
            int halfScreenWidth = Screen.width / 2;
            int halfScreenHeight = Screen.height / 2;

            // Each to*Border value is how far that edge would lie beyond half the screen after
            // this delta; a negative value means the edge would sit inside the screen.
            float toLeftBorder = Mathf.Abs(leftBorder) - halfScreenWidth - delta.x;
            float toRightBorder = Mathf.Abs(rightBorder) - halfScreenWidth + delta.x;
            float toDownBorder = Mathf.Abs(downBorder) - halfScreenHeight + delta.y;
            float toUpBorder = Mathf.Abs(upBorder) - halfScreenHeight - delta.y;

            float x = 0;
            float y = 0;

            bool outLeft = false;
            bool outRight = false;
            bool outDown = false;
            bool outUp = false;

            // Horizontal slack grows as the art shrinks below scale 1. At 0.8 the limit is (0.8 -
            // 1) * 1500 = -300, so a side may come 300 units inside the screen edge before it
            // counts as out. At scale 1 or more the limit is 0, and top and bottom always use 0.
            float downLimit = Mathf.Min((nowScale - 1) * 1500f, 0f);
            if (toLeftBorder < downLimit)
            {
                outLeft = true;
            }

            if (toRightBorder < downLimit)
            {
                outRight = true;
            }

            if (toUpBorder < 0)
            {
                outUp = true;
            }

            if (toDownBorder < 0)
            {
                outDown = true;
            }

            x = delta.x;
            y = delta.y;
            // Motion on an axis is dropped only when that side is out, its distance exceeds half
            // the screen and the delta has the sign checked here. Otherwise the drag is applied
            // even while a side is out.
            if ((Mathf.Abs(toLeftBorder) > halfScreenWidth && delta.x > 0) && outLeft)
            {
                x = 0;
            }

            if ((Mathf.Abs(toRightBorder) > halfScreenWidth && delta.x < 0) && outRight)
            {
                x = 0;
            }

            if ((Mathf.Abs(toDownBorder) > halfScreenHeight && delta.y < 0) && outDown)
            {
                y = 0;
            }

            if ((Mathf.Abs(toUpBorder) > halfScreenHeight && delta.y > 0) && outUp)
            {
                y = 0;
            }

            Vector3 newDelta = new Vector3(x, y, 0);
            _cardDetailTexture.transform.localPosition += newDelta;

            // When a side is out, the position that would bring it back is stored. If several
            // sides are out, later checks overwrite the same axis: right over left, and down over
            // up.
            if (outLeft || outRight || outDown || outUp)
            {
                _needAdjust = true;

                var pos = _cardDetailTexture.transform.localPosition;
                if (outLeft)
                {
                    pos.x = Mathf.Abs(_cardDetailTexture.transform.localPosition.x -
                            (Mathf.Abs(_cardDetailTexture.localCorners[0].y * nowScale) - halfScreenWidth + newDelta.x+nowPosX));
                }
                if (outUp)
                {
                    pos.y = _cardDetailTexture.transform.localPosition.y -
                            (Mathf.Abs(_cardDetailTexture.localCorners[2].x * nowScale) - halfScreenHeight + newDelta.y+nowPosY);
                }
                if (outRight)
                {
                    pos.x = -(Mathf.Abs(_cardDetailTexture.localCorners[2].y * nowScale) - halfScreenWidth +
                              newDelta.x+nowPosX - _cardDetailTexture.transform.localPosition.x);
                }
                if (outDown)
                {
                    pos.y = Mathf.Abs(_cardDetailTexture.localCorners[0].x * nowScale) - halfScreenHeight + newDelta.y+nowPosY -
                            _cardDetailTexture.transform.localPosition.y;
                }
                _adjustPos = pos;
            }
        }


        private void OnRecoverPosition(Vector3 pos)
        {
            _cardDetailTexture.transform.localPosition = pos;
        }

        private void OnCompleteRecoverPosition()
        {
            _isRecoverAnime = false;
            _needAdjust = false;
            _adjustPos = Vector3.zero;
        }

        private void OnDragEnd()
        {
            if (_needAdjust)
            {
                iTween.ValueTo(this.gameObject,
                iTween.Hash("from", _cardDetailTexture.transform.localPosition, "to", _adjustPos, "time",
                    0.2f, "onupdate", "OnRecoverPosition", "oncomplete",
                    "OnCompleteRecoverPosition", "easetype", iTween.EaseType.easeOutQuad));
                // _isRecoverAnime blocks further pinch, drag and click until the 0.2 s correction
                // finishes.
                _isRecoverAnime = true;
            }
        }
    }
}
