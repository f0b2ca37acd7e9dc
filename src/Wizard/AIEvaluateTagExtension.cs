using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Evaluations of a card that its tags add to.</summary>
	public static class AIEvaluateTagExtension
	{
		/// <summary>What the card is worth on the field: its attack and life.</summary>
		public static float EvaluateValueOnField( AIVirtualCard card, List<int> playPtn, bool isAttack, bool isLife, bool isSimulation, bool isInHand )
		{
			return ( isAttack ? card.Attack : 0 ) + ( isLife ? card.Life : 0 );
		}

		public static float GetAllBreakBonus( AIVirtualCard card, List<int> playPtn, bool isSimulation )
		{
			return card.EvaluateBreakValue( playPtn, isSimulation );
		}

		public static float GetAllLeaveBonus( AIVirtualCard card, List<int> playPtn, bool isSimulation )
		{
			return card.EvaluateLeaveValue( playPtn, isSimulation, null );
		}
	}
}
