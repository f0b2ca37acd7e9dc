/*
 * Plays a stack-up or stack-down effect with sound at the card's position, chosen by the sign of
 * count, then refreshes the white ritual icon number. The loading step stores the loaded effect in
 * a captured local, which the main step reads lazily when it plays. A count of zero returns before
 * anything is registered, so no icon update is queued either.
 */
using Cute;
using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// 白詠唱カウント設定
	/// </summary>
	public class ChangeWhiteRitualCountVfx : VfxWithLoadingSequential
	{
		public ChangeWhiteRitualCountVfx(
			BattleCardBase card,
			int count)
		{
			{
				if (count == 0)
				{
					return;
				}

                GameObject stackEffectObj = null;

                WaitLoadEffectAndSetSeVfx vfx_load;
				if (count > 0)
                {
					vfx_load = new WaitLoadEffectAndSetSeVfx("btl_stack_up", "se_btl_stack_up", (GameObject effect) =>
					{
						stackEffectObj = effect;
					});
				}
				else
                {
					vfx_load = new WaitLoadEffectAndSetSeVfx("btl_stack_down", "se_btl_stack_down", (GameObject effect) =>
					{
						stackEffectObj = effect;
					});
				}
				RegisterToLoadingVfx(vfx_load);

				RegisterToMainVfx(new PlayEffectAndSeVfx(() => stackEffectObj, () => card.BattleCardView.Transform.position , false, false));
			}
			RegisterToMainVfx(card.BattleCardView.UpdateStackWhiteRitualIconNumber());
		}
	}
}
