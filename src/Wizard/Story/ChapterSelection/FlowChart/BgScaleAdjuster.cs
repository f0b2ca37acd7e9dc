/*
 * Scales the background container so that twice the view's top-anchor height maps onto the
 * background texture. It compares the screen and texture aspect ratios to choose whether the
 * texture's width or height is the reference, and keeps z at 1.
 */
using Cute;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// 背景(BG演出含む)のスケールを調整する
    /// </summary>
    public class BgScaleAdjuster : MonoBehaviour
    {
        [SerializeField]
        private UITexture _bgTexture;
        [SerializeField]
        private UIAnchor _viewAnchorTop;
        [SerializeField]
        private Transform _scaleTransform;

        public void Adjust()
        {
            float adjustedScale = GetAdjustedScale();

            _scaleTransform.localScale = new Vector3(adjustedScale, adjustedScale, 1);
        }

        private float GetAdjustedScale()
        {
            // ビュー上端へ合わせる場合
            {
                // 背景の縦横比に対して実機の方が細長い場合は、横基準にして画像上部を合わせる
                // 背景の縦横比に対して実機が太い場合は幅に画像がハマっていない可能性があるので、縦基準にして縦幅にハマるように画像を合わせる
                // それぞれの画像座標系を考える
                // （横基準）実機の横幅座標 / 画像の横幅座標 * ビュー上端の画像座標
                // （縦基準）実機の縦幅座標 / 画像の縦幅座標 * ビュー上端の画像座標
                float screen = Screen.width / (float)Screen.height;
                float bg = _bgTexture.width / (float)_bgTexture.height;
                // UIAnchorの位置は毎回する必要はないかもしれないのだけど、60fps時に仮に毎回変わっていてもチラついて見えないので毎回計算している
                float topY = _viewAnchorTop.transform.localPosition.y * 2;
                // With a 16:9 screen (1.78), a 2048x1024 texture (2.0) and topY 720, the result is
                // 720/1024, about 0.70. Both branches agree when the ratios are equal, because
                // topY*bg/width equals topY/height. The texture needs a nonzero size.
                if (screen < bg)
                    return topY / _bgTexture.height;
                return topY * screen / _bgTexture.width;
            }
        }
    }
}
