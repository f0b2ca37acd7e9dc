/*
 * An evolve effect that treats every card as front-facing, whatever the card, and otherwise
 * behaves like EvolveVfx.
 */
using Cute;
using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	public class Class3dEvolveVfx : EvolveVfx
	{
		public Class3dEvolveVfx(BattleCardBase card, IBattleResourceMgr resourceMgr) : base(card, resourceMgr)
		{
		}

		protected override bool IsCardFront(BattleCardBase card)
		{
			return true;
		}
	}
}
