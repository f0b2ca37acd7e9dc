using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// What the attacker's attack tags do to an attack: the damage its AttackDamage tags deal,
	/// the buffs of its AttackBuff tags, attack-by-life, and the counts after an attack or clash.
	/// </summary>
	public static class AIAttackTagSimulator
	{
		/// <summary>Damage the attacker's AttackDamage tags deal to card.</summary>
		public static int GetAttackDamageToCertainCard( AIVirtualField field, AISituationInfo situation, AIVirtualCard card )
		{
			var attacker = situation.Actor;
			int damage = 0;
			foreach( var tag in attacker.GetPassedOtherTags( AIPlayTagType.AttackDamage, field.BestPlayPtn, situation ) )
			{
				var arg = tag.ArgumentExpressions as AIAttackDamage;
				if( arg != null && AIFilteringUtility.CheckMatchTargetFiltering( card, null, arg.Filters, field.BestPlayPtn, attacker, situation ) )
				{
					damage += arg.GetDamage( attacker, field.BestPlayPtn, situation );
				}
			}
			return damage;
		}

		/// <summary>The buffs the attacker's AttackBuff tags give, by target; null when none.</summary>
		public static AISimulationBuffInfoCollection GetBuffInfoListWhenCertainAttack( AIVirtualField field, AISituationInfo situation )
		{
			var attacker = situation.Actor;
			AISimulationBuffInfoCollection collection = null;
			foreach( var tag in attacker.GetPassedOtherTags( AIPlayTagType.AttackBuff, field.BestPlayPtn, situation ) )
			{
				var arg = tag.ArgumentExpressions as AIAttackBuff;
				if( arg == null ) continue;
				int attack, life;
				arg.GetBuff( attacker, field.BestPlayPtn, situation, out attack, out life );
				foreach( var target in arg.GetTargetsFromField( attacker, field, field.BestPlayPtn, situation, true ) )
				{
					if( collection == null ) collection = new AISimulationBuffInfoCollection();
					if( !collection.Contains( target ) ) collection.Add( target, new AISimulationBuffInfo() );
					collection.UpdateBuffInfo( target, attack, life, arg.IsTemp );
				}
			}
			return collection;
		}

		/// <summary>A fighter whose AttackByLife tags hold fights with its life instead of its attack.</summary>
		public static void ExecuteAttackByLife( AIVirtualField field, AIVirtualCard attacker, AIVirtualCard target, ref int attackerAtk, ref int targetAtk )
		{
			var attackerByLife = attacker.TagCollectionContainer.GetTagCollection<AttackByLifeTagCollection>();
			if( attackerByLife != null ) attackerAtk = attackerByLife.GetRealAttack( attacker, attacker, attackerAtk );
			var targetByLife = target.TagCollectionContainer.GetTagCollection<AttackByLifeTagCollection>();
			if( targetByLife != null ) targetAtk = targetByLife.GetRealAttack( target, target, targetAtk );
		}

		/// <summary>Counts the attack, and the clash when the target is a follower, on the field's activate counters.</summary>
		public static void ApplyOtherAfterAttackOrClashTags( AIVirtualField field, AISituationInfo situation )
		{
			field.ActivateCountRecorder.IncrementAttack( situation );
			var target = situation.ActionTarget;
			if( target != null && target.IsUnit )
			{
				field.ActivateCountRecorder.IncrementClash( situation.Actor, situation );
				field.ActivateCountRecorder.IncrementClash( target, situation );
			}
		}
	}
}
