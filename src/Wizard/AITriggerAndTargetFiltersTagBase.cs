using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Arguments of trigger filters, then target filters (from the second filter set that starts
	/// with a basic filter such as ALLY or SELF), then NON_FILTER_FIRST_OFFSET fixed arguments.
	/// Without a second filter set every filter is a target filter.
	/// </summary>
	public class AITriggerAndTargetFiltersTagBase : AIScriptArgumentExpressions
	{
		public List<AIScriptTokenBase> TriggerFilters { get; private set; }

		public List<AIScriptTokenBase> TargetFilters { get; private set; }

		protected AIScriptTokenArgType[] LegalSelectTypes;

		protected virtual int NON_FILTER_FIRST_OFFSET { get { return 0; } }

		public AITriggerAndTargetFiltersTagBase( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			CreateLegalSelectTypes();
			int filterEnd = System.Math.Max( 0, _exprList.Count - NON_FILTER_FIRST_OFFSET );
			int targetStart = 0;
			for( int i = 1; i < filterEnd; i++ )
			{
				if( AIPlayTagInitializingUtility.IsInitOfFilterSet( _exprList[i] ) )
				{
					targetStart = i;
					break;
				}
			}
			TriggerFilters = GetFilters( _exprList.GetRange( 0, targetStart ) );
			TargetFilters = GetFilters( _exprList.GetRange( targetStart, filterEnd - targetStart ) );
		}

		protected virtual void CreateLegalSelectTypes()
		{
			LegalSelectTypes = AIPlayTagInitializingUtility.SelectTypes;
		}

		protected virtual List<AIVirtualCard> GetCandidateRange( AIVirtualField field )
		{
			return field.CardListSet.BothInplayCards;
		}

		protected virtual void RunTagMethod( List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
		}

		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{
			Execute( tagOwner, field, playPtn, tagOwner, situation );
		}

		/// <summary>Runs on the filtered targets when the trigger card passes the trigger filters.</summary>
		public void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AIVirtualCard trigger, AISituationInfo situation )
		{
			if( !CheckTriggerLegal( trigger, tagOwner, playPtn, situation ) ) return;
			RunTagMethod( GetTargets( tagOwner, field, playPtn, situation ), field, tagOwner, playPtn, situation );
		}

		public bool CheckTriggerLegal( AIVirtualCard trigger, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
			return TriggerFilters.Count == 0 || AIFilteringUtility.CheckMatchTargetFiltering( trigger, null, TriggerFilters, playPtn, tagOwner, situation );
		}

		/// <summary>True when one of the trigger candidates passes the trigger filters (or there are none).</summary>
		public bool CheckTriggerLegal( List<AIVirtualCard> triggers, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isBlockDead )
		{
			if( TriggerFilters.Count == 0 ) return true;
			var passed = AIFilteringUtility.MultipleFiltering( triggers, TriggerFilters, tagOwner, playPtn, situation, isBlockDead );
			return passed != null && passed.Count > 0;
		}

		public List<AIVirtualCard> GetTargets( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			return GetFilteredTargets( GetCandidateRange( field ), tagOwner, playPtn, situation );
		}

		protected virtual List<AIVirtualCard> GetFilteredTargets( List<AIVirtualCard> candidates, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true )
		{
			return AIFilteringUtility.MultipleFiltering( candidates, TargetFilters, tagOwner, playPtn, situation, isBlockDead );
		}
	}
}
