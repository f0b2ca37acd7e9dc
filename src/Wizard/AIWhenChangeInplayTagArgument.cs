using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Arguments of the ChangeInplay tags: while the tag owner is in play, the cards its filters
	/// match get the effect (start) and cards that stop matching lose it (stop). The filters are
	/// the expressions before NON_FILTER_FIRST_OFFSET (counted from the end). Immediate tags act
	/// as soon as the in-play cards change.
	/// </summary>
	public class AIWhenChangeInplayTagArgument : AIFiltersArgument
	{
		private List<AIVirtualCard> _appliedTargets = new List<AIVirtualCard>();

		public bool IsImmediate { get; private set; }

		/// <summary>Count from the end of the first expression that is not a filter.</summary>
		protected virtual int NON_FILTER_FIRST_OFFSET
		{
			get { return 0; }
		}

		public AIWhenChangeInplayTagArgument( string text, bool isImmediate ) : base( text )
		{
			IsImmediate = isImmediate;
		}

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			Filters = GetFilters( _exprList.GetRange( 0, System.Math.Max( 0, _exprList.Count - NON_FILTER_FIRST_OFFSET ) ) );
		}

		protected override List<AIVirtualCard> GetCandidateRange( AIVirtualField field )
		{
			return field.CardListSet.BothInplayCards;
		}

		/// <summary>Starts the effect on new matches and stops it on cards that no longer match (all, when the owner left play).</summary>
		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{
			var matches = tagOwner.IsOnField || tagOwner.IsLeader ? GetTargetsFromField( tagOwner, field, playPtn, situation, true ) : new List<AIVirtualCard>();
			var started = matches.FindAll( c => !_appliedTargets.Exists( a => IsSame( a, c ) ) );
			var stopped = field.CardListSet.BothClassAndInplayCards.FindAll( c => _appliedTargets.Exists( a => IsSame( a, c ) ) && !matches.Exists( m => IsSame( m, c ) ) );
			_appliedTargets = new List<AIVirtualCard>( matches );
			if( started.Count > 0 ) ChangeInplayTagStartProcess( started, field, tagOwner, playPtn, situation );
			if( stopped.Count > 0 ) ChangeInplayTagStopProcess( stopped, field, tagOwner, playPtn, situation );
		}

		private static bool IsSame( AIVirtualCard a, AIVirtualCard b )
		{
			return a.IsLeader == b.IsLeader && a.IsSameCard( b );
		}

		protected virtual void ChangeInplayTagStartProcess( List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
		}

		protected virtual void ChangeInplayTagStopProcess( List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
		}

		public override AIScriptArgumentExpressions Clone()
		{
			var copy = (AIWhenChangeInplayTagArgument)base.Clone();
			copy._appliedTargets = new List<AIVirtualCard>( _appliedTargets );
			return copy;
		}
	}
}
