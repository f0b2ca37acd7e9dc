using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Argument of a RemoveTag tag: "trigger filters..., timing|Type|Condition|Arg". At the timing
	/// (WHEN_ATTACK, WHEN_CLASH, WHEN_LASTWORD ...), when the trigger card matches the filters (none:
	/// any), the tag written after the first '|' is taken off the owner, and the RemoveTag with it.
	/// </summary>
	public class AIRemoveTag : AIFiltersArgument
	{
		private const int TIMING_OFFSET = 1;

		/// <summary>The tag to remove, or null when the text names none.</summary>
		public AIPlayTag Tag { get; private set; }

		public AIScriptTokenArgType Timing { get; private set; }

		public AIRemoveTag( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			var words = AIPlayTagInitializingUtility.SplitTagText( text );
			base.InitExpressions( words[0] );
			int timingIndex = System.Math.Max( 0, _exprList.Count - TIMING_OFFSET );
			Timing = timingIndex < _exprList.Count ? AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[timingIndex], null ) : AIScriptTokenArgType.NONE;
			Filters = GetFilters( _exprList.GetRange( 0, timingIndex ) );
			Tag = words.Count > AIPlayTag.TAG_WORDS_LENTGH ? AIPlayTagInitializingUtility.CreateAIPlayTagFromWords( words[1], words[2], words[3] ) : null;
		}

		public bool IsTriggerMatched( AIVirtualCard trigger, AIVirtualCard owner, AIVirtualField field )
		{
			if( Filters.Count <= 0 ) return true;
			return trigger != null && AIFilteringUtility.CheckMatchTargetFiltering( trigger, field.CardListSet.AllReferableCards, Filters, field.BestPlayPtn, owner, null );
		}

		public AIRemovedTagInformation CreateRemovedTagInformation( AIVirtualCard owner )
		{
			return new AIRemovedTagInformation( owner, Tag );
		}
	}
}
