/*
 * Drives a tab button that switches its sprite between "_on" and "_off" variants and slides
 * vertically between two Y positions with a TweenPosition. Init must run first to set the click
 * handler, sprite names and Y positions. SetSelected stores the new state and calls SetTabSprite
 * only when the state changes or a forced update is requested.
 */
using UnityEngine;


namespace Wizard.UI.Common
{
    /// <summary>
    /// SelectProgressMoveTemplateプレハブで使われているクラス
    /// </summary>
    public class Tab : MonoBehaviour
    {
        [SerializeField]
        UISprite        _sprite;

        [SerializeField]
        TweenPosition   _tweenPos;

        string _offSpriteName;
        string _onSpriteName;

        float  _posY_tabOff;
        float  _posY_tabOn;

        public bool IsSelected { get; private set; }

        public void Init(UIEventListener.VoidDelegate onClick,
                         string                       spriteBaseName,
                         float                        posY_tabOff,
                         float                        posY_tabOn)
        {
            UIEventListener.Get(this.gameObject).onClick = onClick;

            // For example, a base name of "tab" gives "tab_off" and "tab_on".
            this._offSpriteName = spriteBaseName + "_off";
            this._onSpriteName  = spriteBaseName + "_on";
            this._posY_tabOff   = posY_tabOff;
            this._posY_tabOn    = posY_tabOn;
        }

        public void SetSelected(bool isSelected, bool isForceSet)
        {
            // Without a force, selecting an already selected tab, or deselecting one that is
            // already off, changes neither the sprite nor the tween.
            if( isForceSet == false && this.IsSelected == isSelected )
            {
                return;
            }

            this.IsSelected = isSelected;

            this.SetTabSprite(isSelected, isForceSet);
        }

        /// <summary>
        /// Being public, this can be called directly without changing IsSelected. X and Z are kept
        /// from the current local position, and only Y moves.
        /// </summary>
        public void SetTabSprite(bool isSelected, bool isForceSet)
        {
            this._sprite.spriteName = isSelected ? this._onSpriteName : this._offSpriteName;

            TweenPosition tweenPos = this._tweenPos;
            Vector3 currentPos     = this.transform.localPosition;

            Vector3 posOn  = currentPos;
            posOn.y        = this._posY_tabOn;

            Vector3 posOff = currentPos;
            posOff.y       = this._posY_tabOff;

            if( isForceSet )
            {
                // With a force, from and to are equal, so the tab jumps to its target with no
                // visible slide.
                tweenPos.from = tweenPos.to = isSelected ? posOn : posOff;
            }
            else
            {
                // For example, with an off Y of 0 and an on Y of 10, selecting slides Y from 0 to
                // 10 and deselecting slides it from 10 to 0.
                tweenPos.from = isSelected ? posOff : posOn;
                tweenPos.to   = isSelected ? posOn : posOff;
            }

            // The tween is rewound before PlayForward so that it restarts from the new from value,
            // even if it had already finished.
            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();
        }
    }
}
