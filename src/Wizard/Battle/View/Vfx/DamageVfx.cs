/*
 * Shows damage on a card: a red flash fading back to white, then a coroutine that shows the number
 * with a knockback and a hit effect. Setting up the number pushes the card 0.1 units down for the
 * player's cards and up for others, then back. It also picks a stronger effect with screen shake
 * for big hits. ReflectedDamageVfx reuses all of this and only shifts where the number starts.
 */
using Cute;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>
    /// ダメージ表示のVFX
    /// </summary>
    public class DamageVfx : DamageVfxBase
    {
        /// <summary>
        /// 被カード方で移動量
        /// </summary>
        private const float KNOCKBACK_AMOUNT = 0.1f;
        /// <summary>
        /// 大ダメージの判定
        /// </summary>
        public const int STRONG_DAMAGE_VALUE = 7;

        protected override string _effectName
        {
            get { return "cmn_battle_damage_1"; }
        }

        public DamageVfx(IBattleCardView targetCardView, int damage)
            : base(targetCardView)
        {
            // The colour flash is skipped during recovery, but the value step below still runs,
            // and StartShowValue handles recovery itself.
            if (!BattleManagerBase.GetIns().IsRecovery)
            {
                Register(InstantVfx.Create(() =>
                {
                    var meshPlane = _targetCardView.GetCardMeshGameObject();
                    
                    // A zero-time tween sets red at once; the second tween returns to white over
                    // 0.2 s after a 0.1 s delay.
                    iTween.ColorTo(meshPlane, iTween.Hash(
                        "color", Color.red,
                        "time", 0f));

                    iTween.ColorTo(meshPlane, iTween.Hash(
                        "color", Color.white,
                        "time", 0.2f,
                        "delay", KNOCKBACK_AMOUNT));
                }));
            }
            
            Register(InstantVfx.Create(() =>
            {
                // Hand playability is refreshed before the number appears; under admin watch the
                // enemy's hand is refreshed too.
                _battleMgr.BattlePlayer.UpdateHandCardsPlayability(false);

                if (GameMgr.GetIns().IsAdminWatch)
                {
                    _battleMgr.BattleEnemy.UpdateHandCardsPlayability(false);
                }
                BattleCoroutine.GetInstance().StartCoroutine(StartShowValue(damage, true));   // ダメージ値表示
            }));

        }

        /// <summary>
        /// 被カードのノックバック方向を返す
        /// </summary>
        /// <param name="targetCardView"></param>
        /// <returns></returns>
        protected Vector3 GetKnockbackDirection(IBattleCardView targetCardView)
        {
            // Example: an enemy card gets down, so knockbackPos is the position minus down times
            // 0.1, which is 0.1 units up.
            if (!targetCardView.CardInfo.IsPlayer)
            {
                return Vector3.down;
            }
            return Vector3.up;
        }

        /// <summary>
        /// 演出のセットアップ
        /// </summary>
        /// <param name="value">ダメージ計算値</param>
        protected override void SetupNumberAnimation(int value, bool isDamage = true)
        {
            base.SetupNumberAnimation(value);
            
            var originalParentPos = _targetCardView.Transform.localPosition;
            // Local y is reset to OriginalRootYPosition first, so the path starts and ends at the
            // rest height.
            _targetCardView.Transform.localPosition = new Vector3(originalParentPos.x, _targetCardView.OriginalRootYPosition, originalParentPos.z);
            var knockbackDirection = GetKnockbackDirection(_targetCardView);
            var knockbackPos = _targetCardView.Transform.position - knockbackDirection * KNOCKBACK_AMOUNT;
            // The path goes out to the knockback point, converted into the parent's local space,
            // and back, over 0.15 s.
            var path = new Vector3[]
            {
                _targetCardView.Transform.localPosition,
                _targetCardView.Transform.parent.InverseTransformPoint(knockbackPos),
                _targetCardView.Transform.localPosition,
            };
            iTween.MoveTo(_targetCardView.GameObject, iTween.Hash(
                "path", path,
                "time", 0.15f,
                "islocal", true,
                "movetopath", false,
                "easetype", iTween.EaseType.linear
            ));

            // Example: 7 or more damage shakes the screen and plays CMN_CARD_DAMAGE_3; 6 plays
            // CMN_CARD_DAMAGE_1 with no shake.
            if (value >= STRONG_DAMAGE_VALUE)
            {
                Skill_special_win.ShakeScreen(value);
                GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_CARD_DAMAGE_3, _targetCardView.CardWrapObject.transform.position);
            }
            else
            {
                GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_CARD_DAMAGE_1, _targetCardView.CardWrapObject.transform.position);
            }
        }
    }

    /// <summary>
    /// ダメージ反射(音が違うだけで表示は通常のダメージと同じ)
    /// </summary>
    public class ReflectedDamageVfx : DamageVfx
    {
        /// <summary>
        /// ダメージ数字の表示座標ずらし
        /// </summary>
        private readonly float DAMAGE_POSITION_OFFSET_Y = -0.25f;
        
        /// <summary>
        /// 数字の表示開始座標を補正する
        /// </summary> 
        protected override Vector3 StartPosition
        {
            // Example: for an enemy card the direction is down, so the number starts 0.25 units
            // higher; for the player's card it starts 0.25 lower.
            get { return base.StartPosition + DAMAGE_POSITION_OFFSET_Y * GetKnockbackDirection(_targetCardView); }
        }

        public ReflectedDamageVfx(IBattleCardView targetCardView, int damage) : base(targetCardView, damage)
        {
        }
    }
}
