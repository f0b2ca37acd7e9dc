/*
 * Queues a hand cost change for a card, with a cost-up or cost-down effect and sound when it
 * should be shown. The cost vfx is built at construction, but whether the effect plays is decided
 * when the instant step runs. The cost vfx is registered after the effect steps.
 */
using System;
using Cute;
using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// コスト変更VFX
	/// </summary>
	public class CostChangeVfx : SequentialVfxPlayer
	{
		private readonly BattleCardBase _target;
		private readonly IBattleCardView _view;
		private readonly Func<bool> _getIsNotHandCard;
		private readonly bool _isSpellCharge;

		private const string COST_DOWN_EFFECT = "stt_act_costdown_1";
		private const string COST_DOWN_EFFECT_SE = "se_stt_act_costdown_1";
		private const string COST_UP_EFFECT = "stt_act_costup_1";
		private const string COST_UP_EFFECT_SE = "se_stt_act_costup_1";

		private const int LORD_ATOMY_ID = 101541020;

		public CostChangeVfx(BattleCardBase target, Func<bool> getIsNotHandCard, bool isSpellCharge = false, bool isAdd = false)
		{
			GameObject effectGameObject = null;

			_target = target;
			_view = target.BattleCardView;
			_getIsNotHandCard = getIsNotHandCard;
			_isSpellCharge = isSpellCharge;
			
			// Built up front so the cost change is still queued when no effect plays, for example
			// for an opponent's card outside admin watch.
			VfxBase vfx = _target.CalcHandCost(true);
			// HandDeckIn中はエフェクト再生なしでコスト変更だけ実施。
			Register(InstantVfx.Create(() =>
			{
				if (_view.CardInfo.IsPlayer || GameMgr.GetIns().IsAdminWatch)
                {
                    // The effect needs a callback that reports the card as in hand, and no spell
                    // charge; with a null callback there is only the cost change.
                    if (_getIsNotHandCard != null && !_getIsNotHandCard() && !_isSpellCharge)
                    {
						Register(new WaitLoadEffectAndSetSeVfx(isAdd ? COST_UP_EFFECT : COST_DOWN_EFFECT, isAdd ? COST_UP_EFFECT_SE : COST_DOWN_EFFECT_SE,
		                    delegate(GameObject e) { effectGameObject = e; }));
                        Register(new PlayEffectAndSeVfx(() => effectGameObject, _view.Transform, false, false, true));

                        // For the LORD_ATOMY_ID card the cost vfx is rebuilt at play time,
                        // replacing the one made in the constructor.
                        if (_target.BaseParameter.BaseCardId == LORD_ATOMY_ID)
                        {
                            vfx = _target.CalcHandCost(true);
                        }
                    }
                }
				Register(vfx);
			}));
		}
	}
}
