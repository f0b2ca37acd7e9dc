/*
 * Treats every expression of a tag argument as a target filter. GetTargetsFromField takes the
 * candidate range from GetCandidateRange, which subclasses may narrow from all referable cards. It
 * passes that range to GetFilteredTargets, which applies every filter in one MultipleFiltering
 * call with the tag owner, play pattern and situation.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Arguments that are all target filters.</summary>
	public class AIFiltersArgument : AIScriptArgumentExpressions
	{
		public List<AIScriptTokenBase> Filters { get; protected set; }

		public AIFiltersArgument( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			// The base parse fills _exprList, which must exist before the filters are built from
			// it.
			base.InitExpressions( text );
			Filters = GetFilters( _exprList );
		}

		protected virtual List<AIVirtualCard> GetCandidateRange( AIVirtualField field )
		{
			return field.CardListSet.AllReferableCards;
		}

		public virtual List<AIVirtualCard> GetFilteredTargets( List<AIVirtualCard> candidates, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true )
		{
			return AIFilteringUtility.MultipleFiltering( candidates, Filters, tagOwner, playPtn, situation, isBlockDead );
		}

		/// <summary>
		/// Unlike GetFilteredTargets, isBlockDead has no default here, so each caller must pass it.
		/// </summary>
		public List<AIVirtualCard> GetTargetsFromField( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, bool isBlockDead )
		{
			return GetFilteredTargets( GetCandidateRange( field ), tagOwner, playPtn, situation, isBlockDead );
		}
	}
}
