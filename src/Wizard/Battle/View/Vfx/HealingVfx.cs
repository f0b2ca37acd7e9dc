/*
 * Shows a heal number. The base loads cmn_battle_heal_1, then StartShowValue runs with isDamage
 * false, so the top slot shows frame 10 and there is no knockback or flash.
 */
using Cute;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>
    /// ヒール表示のVFX
    /// </summary>
    public class HealingVfx : DamageVfxBase
    {
        protected override string _effectName
        {
            get { return "cmn_battle_heal_1"; }
        }

        public HealingVfx(IBattleCardView targetCardView, int heal)
            : base(targetCardView)
        {
            Register(InstantVfx.Create(() =>
            {
                BattleCoroutine.GetInstance().StartCoroutine(StartShowValue(heal, false));
            }));
        }
    }
}
