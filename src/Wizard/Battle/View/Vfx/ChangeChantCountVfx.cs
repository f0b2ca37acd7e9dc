/*
 * Shows a chant count as its base does, and adds the chant skill effect and sound on the card. The
 * effect is registered even when the base constructor returned early for a card that is not in
 * play or not on the field.
 */
using Cute;
using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// 詠唱カウント変更VFX
	/// </summary>
	public class ChangeChantCountVfx : ShowChantCountVfx
	{
		public ChangeChantCountVfx(
			BattleCardBase card,
			int count,
			Wizard.Battle.Resource.IBattleResourceMgr resourceMgr)
			: base(card, count, resourceMgr)
		{
			// スキルのSEとエフェクトを追加
			RegisterVfxWithLoading(new LoadAndPlayEffectVfx("stt_act_chant_1", "se_stt_act_chant_1", card.BattleCardView.Transform, 0f));
		}
	}
}
