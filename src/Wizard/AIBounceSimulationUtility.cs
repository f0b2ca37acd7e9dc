using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Returning cards in play to their owners' hands on the virtual field.</summary>
	public static class AIBounceSimulationUtility
	{
		public static void BounceAll( List<AIVirtualCard> targets, AISituationInfo situation )
		{
			foreach( var target in targets.ToArray() )
			{
				if( !target.IsLeader ) target.RemoveCard( situation, AIRemovalType.Bounce, true );
			}
		}

		/// <summary>
		/// A random pick cannot be foreseen: the simulation takes the worst case for the owner, the
		/// selectCount targets whose bounce gains it least.
		/// </summary>
		public static void BounceRandom( List<AIVirtualCard> targets, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, int selectCount )
		{
			var picked = new List<AIVirtualCard>();
			var rest = new List<AIVirtualCard>( targets );
			for( int i = 0; i < selectCount; i++ )
			{
				var target = AISimulationRemovalUtility.SelectRemovalTarget( rest, owner, field, playPtn, AISelectTargetPattern.Worst, AIRemovalType.Bounce );
				if( target == null ) break;
				picked.Add( target );
				rest.Remove( target );
			}
			BounceAll( picked, situation );
		}

		/// <summary>Bounces the cards the situation selected for selectType that are among the targets.</summary>
		public static void BounceTarget( AISituationInfo situation, List<AIVirtualCard> targets, AIScriptTokenArgType selectType )
		{
			var selected = situation.GetSituationTarget( selectType );
			if( selected == null || !selected.HasTarget ) return;
			BounceAll( targets.FindAll( t => selected.Targets.Exists( s => t.IsSameCard( s ) && t.IsLeader == s.IsLeader ) ), situation );
		}
	}
}
