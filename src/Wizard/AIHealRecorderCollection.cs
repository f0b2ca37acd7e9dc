using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// The heals of the battle so far that each side got on its own turn: the healed card and the turn.
	/// </summary>
	public class AIHealRecorderCollection
	{
		private List<KeyValuePair<int, AIVirtualCard>> _allyRecords = new List<KeyValuePair<int, AIVirtualCard>>();
		private List<KeyValuePair<int, AIVirtualCard>> _enemyRecords = new List<KeyValuePair<int, AIVirtualCard>>();

		public void AppendHealCount( int turn, AIVirtualCard card, bool isAlly )
		{
			( isAlly ? _allyRecords : _enemyRecords ).Add( new KeyValuePair<int, AIVirtualCard>( turn, card ) );
		}

		/// <summary>The side's healed cards, once a heal, of the turn given (of the whole game when turn is below 0).</summary>
		public List<AIVirtualCard> GetHealedCards( bool isAlly, int turn )
		{
			return ( isAlly ? _allyRecords : _enemyRecords ).Where( r => turn < 0 || r.Key == turn ).Select( r => r.Value ).ToList();
		}

		public AIHealRecorderCollection Clone()
		{
			var copy = new AIHealRecorderCollection();
			copy._allyRecords.AddRange( _allyRecords );
			copy._enemyRecords.AddRange( _enemyRecords );
			return copy;
		}
	}
}
