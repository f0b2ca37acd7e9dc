/*
 * Sets the parts of an enlarged chapter orb: visibility, the click collider, the panel texture and
 * its size, the number label, and a title label that scrolls with a marquee. Activating the title
 * restarts the marquee only when the label was actually inactive, so repeated calls do not reset
 * the scroll.
 */
using System;
using UnityEngine;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// 選択されているチャプター表示用の各オブジェクトのパーツをまとめたもの(拡大済みのオーブのみ)
    /// </summary>
    public class FocusedChapterObjectParts : MonoBehaviour
    {
        [SerializeField]
        BoxCollider       _collider;

        [SerializeField]
        UITexture         _panelTexture;

        [SerializeField]
        UILabel           _chapterNumberLabel;

        [SerializeField]
        UIMarquee         _chapterTitleMarquee;

        [SerializeField]
        UILabel           _chapterTitleLabel;

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void SetColliderActive(bool isActive)
        {
            // Toggles the collider's object, which is also the target that receives the click
            // listener.
            _collider.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// クリックしたときのコールバックを設定
        /// </summary>
        public void SetClickCallback(Action clickCallback)
        {
            // Assigning onClick replaces any earlier callback rather than adding another one.
            UIEventListener.Get(_collider.gameObject).onClick = _ => Cute.EventExtension.Call(clickCallback);
        }

        public void SetPanelTexture(Texture texture)
        {
            _panelTexture.mainTexture = texture;
        }

        public void SetPanelSize(Vector2Int size)
        {
            // The x value sets the width and the y value sets the height, in the texture's pixel
            // units.
            _panelTexture.width  = size.x;
            _panelTexture.height = size.y;
        }

        public void SetChapterNumberText(string text)
        {
            _chapterNumberLabel.text = text;
        }

        public void SetChapterTitleActive(bool isActive)
        {
            // Returns early when the label is already in the requested state, which keeps a
            // scrolling title from restarting.
            if (_chapterTitleLabel.gameObject.activeSelf == isActive)return;
            _chapterTitleLabel.gameObject.SetActive(isActive);

            if (isActive)
            {
                _chapterTitleMarquee.Reset();
                _chapterTitleMarquee.StartMarquee();
            }
        }

        public void SetChapterTitleText(string text)
        {
            _chapterTitleLabel.text = text;
        }

        public void UpdateChapterTitleMarqueeWidth()
        {
            // Call this after the title text changes, so the marquee can recalculate the width
            // that needs scrolling.
            _chapterTitleMarquee.SetDefaultWidthOfNeedsToScroll();
        }
    }
}
