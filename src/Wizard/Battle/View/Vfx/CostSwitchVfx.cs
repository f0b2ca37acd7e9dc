/*
 * Plays an enhance effect on a generated card's cost label when the card lands in the player's
 * hand. Nothing is registered during recovery. The hand check runs only when the sequence plays,
 * and the load and play steps are registered from inside that step. The loaded effect passes
 * between those two steps through a captured local.
 */
using System;
using Cute;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>
    /// 生成時のコスト変更エフェクト表示
    /// </summary>
    public class CostSwitchVfx : SequentialVfxPlayer
    {
        private readonly IBattleCardView _view;
        private readonly Func<bool> _getIsInHandCard;
        private readonly Func<bool> _getIsInPlayQueue;

        /// <summary>
        /// 生成時のコスト変更エフェクト表示
        /// </summary>
        /// <param name="view"></param>
        /// <param name="getIsInHandCard"></param>
        /// <param name="getIsInPlayQueue"></param>
        /// <param name="isGenerateInHand">手札以外のゾーンへ生成を試みる際の分岐用</param>
        public CostSwitchVfx(IBattleCardView view, Func<bool> getIsInHandCard, Func<bool> getIsInPlayQueue, bool isGenerateInHand = true)
        {
            if (BattleManagerBase.GetIns().IsRecovery)
            {
                return;
            }
            
            GameObject effectGameObject = null;

            _view = view;
            _getIsInHandCard = getIsInHandCard;
            _getIsInPlayQueue = getIsInPlayQueue;
            
            Register(InstantVfx.Create(() =>
            {
                // Only the player's own cards get the effect, and only when the hand callback is
                // present and returns true at play time.
                if (_view.CardInfo.IsPlayer && getIsInHandCard != null && _getIsInHandCard())
                {
                    // With isGenerateInHand false the step ends without registering the effect,
                    // even though the card is in hand.
                    if (isGenerateInHand == false)
                    {
                        return;
                    }

                    Register(new WaitLoadEffectAndSetSeVfx("stt_act_enhance_1", "se_stt_act_enhance_1",
                        delegate(GameObject e)
                        {
                            effectGameObject = e;
                            // A card that is in the play queue gets its effect moved to the
                            // ForeGround11 layer.
                            if (_getIsInPlayQueue())
                            {
                                MotionUtils.SetLayerAll(effectGameObject, (int) Layer.ForeGround11);
                            }
                        }));
                    Register(new PlayEffectAndSeVfx(() => effectGameObject, _view.CardTemplate.NormalCostLabelTemp.transform, true, false, false));
                }
            }));
        }
    }
}
