using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// The EVAL_ functions of the scripts: how much an effect would raise the tag owner's side's
	/// worth on the board (its cards' attack and life and its leader's life, less the other side's),
	/// tried on a copy of the field. TARGETING takes the best single target, ALL every target, RANDOM
	/// the average of the single targets, OLDEST the first. The arguments are target filters, then
	/// the numbers (damage, heal, or attack and life of a buff).
	/// </summary>
	public static class AIEvalFunctionUtility
	{
		public static float Evaluate( AIScriptTokenFuncType type, List<AIPolishConvertedExpression> args, AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			var filters = new List<AIScriptTokenBase>();
			var numbers = new List<int>();
			for( int i = 0; i < args.Count; i++ )
			{
				var token = args[i].TokenList.Count == 1 ? args[i].TokenList[0] as AIScriptArgumentToken : null;
				if( token == null ) { numbers.Add( (int)args[i].EvalArg( owner, playPtn, field, situation ) ); continue; }
				filters.Add( token );
				if( token.ArgumentType >= AIScriptTokenArgType.LIFE_INF && i + 1 < args.Count ) filters.Add( args[++i].TokenList[0] );
			}
			string name = type.ToString();
			int amount = numbers.Count > 0 ? numbers[0] : 0;
			System.Action<List<AIVirtualCard>> effect = null;
			bool isOwnSide = false;
			if( name.Contains( "DAMAGE" ) ) effect = cards => AISkillSimulationUtility.DamageAll( cards, owner, null, amount, null );
			else if( name.Contains( "DESTROY" ) ) effect = cards => cards.ForEach( c => { if( !c.IsIndestructible && !c.IsLeader ) c.RemoveCard( null, AIRemovalType.Destroy, true ); } );
			else if( name.Contains( "BANISH" ) ) effect = cards => AIBanishSimulationUtility.BanishAll( cards, null );
			else if( name.Contains( "BOUNCE" ) ) effect = cards => AIBounceSimulationUtility.BounceAll( cards, null );
			else if( name.Contains( "METAMORPHOSE" ) ) effect = cards => cards.ForEach( c => { if( !c.IsLeader ) c.RemoveCard( null, AIRemovalType.Metamorphose, true ); } );
			else if( name.Contains( "HEAL" ) ) { effect = cards => AISkillSimulationUtility.HealAll( cards, null, amount, playPtn, null ); isOwnSide = true; }
			else if( name.Contains( "BUFF" ) ) { effect = cards => AISkillSimulationUtility.BuffAll( cards, null, amount, numbers.Count > 1 ? numbers[1] : 0, false, playPtn, null ); isOwnSide = true; }
			if( effect == null || field == null || owner == null ) return 0f;

			List<AIVirtualCard> candidates;
			if( name.Contains( "LEADER" ) )
			{
				candidates = new List<AIVirtualCard> { owner.IsAlly == isOwnSide ? field.AllyClass : field.EnemyClass };
			}
			else if( filters.Count > 0 )
			{
				candidates = AIFilteringUtility.MultipleFiltering( field.CardListSet.BothClassAndInplayCards, filters, owner, playPtn, situation );
			}
			else
			{
				candidates = ( owner.IsAlly == isOwnSide ? field.AllyInplayCards : field.EnemyInplayCards ).Where( c => c.IsUnit && !c.IsDead ).ToList();
			}
			if( name.Contains( "OTHER" ) ) candidates.RemoveAll( c => c.IsSameCard( owner ) );
			if( candidates.Count == 0 ) return 0f;
			if( name.Contains( "OLDEST" ) ) candidates = candidates.Take( 1 ).ToList();

			if( name.StartsWith( "EVAL_TARGETING" ) ) return candidates.Max( c => Gain( field, owner, new List<AIVirtualCard> { c }, effect ) );
			if( name.StartsWith( "EVAL_RANDOM" ) ) return candidates.Average( c => Gain( field, owner, new List<AIVirtualCard> { c }, effect ) );
			return Gain( field, owner, candidates, effect );
		}

		/// <summary>The rise of the owner's side's worth when the effect hits the targets on a copy of the field.</summary>
		private static float Gain( AIVirtualField field, AIVirtualCard owner, List<AIVirtualCard> targets, System.Action<List<AIVirtualCard>> effect )
		{
			var copy = field.Clone();
			effect( copy.CardListSet.BothClassAndInplayCards.FindAll( c => targets.Exists( t => c.IsSameCard( t ) && c.IsLeader == t.IsLeader ) ) );
			return Worth( copy, owner.IsAlly ) - Worth( field, owner.IsAlly );
		}

		private static float Worth( AIVirtualField field, bool isAlly )
		{
			float ally = field.AllyClass.Life + field.AllyInplayCards.Where( c => !c.IsDead ).Sum( c => c.Value );
			float enemy = field.EnemyClass.Life + field.EnemyInplayCards.Where( c => !c.IsDead ).Sum( c => c.Value );
			return isAlly ? ally - enemy : enemy - ally;
		}
	}
}
