/*
 * Applies skill damage, heal and buff to cards on the virtual field. Damage is first reduced by
 * each target's SimulateDamageAmount and then passed to AddDamage together with the situation,
 * while BuffAll hands each target to BuffSingle, which does the filtering.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Damage, heal and buff of skills on the virtual field.</summary>
	public static class AISkillSimulationUtility
	{
		public static void DamageAll( List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, int damage, AISituationInfo situation )
		{
			if( targets == null ) return;
			// Looping over a copy means the list can change while damage is dealt without breaking
			// the foreach.
			foreach( var target in targets.ToArray() )
			{
				target.AddDamage( target.SimulateDamageAmount( damage ), situation );
			}
		}

		/// <summary>
		/// A random hit cannot be foreseen: the simulation takes the worst case for the caster,
		/// the candidate with the most life.
		/// </summary>
		public static void DamageRandom( List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, int damage, AISituationInfo situation )
		{
			AIVirtualCard target = null;
			foreach( var card in targets )
			{
				// Only strictly greater life replaces the pick, so ties keep the earlier card:
				// lives 3, 5, 5 choose the first 5.
				if( !card.IsDead && ( target == null || card.Life > target.Life ) ) target = card;
			}
			if( target != null ) target.AddDamage( target.SimulateDamageAmount( damage ), situation );
		}

		public static void HealAll( List<AIVirtualCard> targets, AIVirtualField field, int heal, List<int> playPtn, AISituationInfo situation )
		{
			foreach( var target in targets )
			{
				target.Heal( heal );
			}
		}

		public static void BuffAll( List<AIVirtualCard> targets, AIVirtualField field, int attack, int life, bool isTemp, List<int> playPtn, AISituationInfo situation )
		{
			foreach( var target in targets )
			{
				BuffSingle( target, field, attack, life, isTemp, playPtn, situation );
			}
		}

		public static void BuffSingle( AIVirtualCard target, AIVirtualField field, int attack, int life, bool isTemp, List<int> playPtn, AISituationInfo situation )
		{
			// && binds tighter than ||, so only a zero attack and zero life skip: (0, 2) still
			// buffs.
			if( target == null || target.IsDead || attack == 0 && life == 0 ) return;
			target.Buff( attack, life, isTemp );
		}
	}
}
