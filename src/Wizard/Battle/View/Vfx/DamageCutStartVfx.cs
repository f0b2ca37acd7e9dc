/*
 * Starts or stops the looping reduction buff effect on a card's wrap object. Each Play ends at
 * once; a stop must use the same card view as its start to end the right loop.
 */
using Cute;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// ダメージカットnの開始
	/// </summary>
	public class DamageCutStartVfx : VfxBase
	{
		private IBattleCardView cardView;

		public DamageCutStartVfx(IBattleCardView cardView)
		{
			this.cardView = cardView;
		}

		public override void Play()
		{
			GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.STT_LOOP_REDUCTION_1, cardView.CardWrapObject);
			IsEnd = true;
		}
	}

	/// <summary>
	/// ダメージカットnの停止
	/// </summary>
	public class DamageCutStopVfx : VfxBase
	{
		private IBattleCardView cardView;

		public DamageCutStopVfx(IBattleCardView cardView)
		{
			this.cardView = cardView;
		}

		public override void Play()
		{
			GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.STT_LOOP_REDUCTION_1, cardView.CardWrapObject);
			IsEnd = true;
		}
	}
}
