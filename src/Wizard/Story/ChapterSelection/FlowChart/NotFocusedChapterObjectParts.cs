/*
 * Sets the parts of a shrunken chapter orb: its visibility, its click collider and its chapter
 * number label, with no title or texture.
 */
using UnityEngine;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// 選択されているチャプター表示用の各オブジェクトのパーツをまとめたもの(縮小済みのオーブのみ)
    /// </summary>
    public class NotFocusedChapterObjectParts : MonoBehaviour
    {
        [SerializeField]
        BoxCollider _collider;

        [SerializeField]
        UILabel     _chapterNumberLabel;

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void SetColliderActive(bool isActive)
        {
            // Switches the collider's object on or off, the same way the enlarged orb does.
            _collider.gameObject.SetActive(isActive);
        }

        public void SetChapterNumberText(string text)
        {
            _chapterNumberLabel.text = text;
        }
    }
}
