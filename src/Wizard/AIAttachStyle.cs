using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Argument of an AttachStyle tag: trigger filters, receiver filters, the attach timing and the
	/// remove timing, then (after '|') the words of the tag the style gives.
	/// </summary>
	public class AIAttachStyle : AITriggerAndTargetFiltersTagBase
	{
		private const int ATTACH_TIMING_OFFSET = 2;
		private const int REMOVE_TIMING_OFFSET = 1;

		public AIPlayTag Tag { get; private set; }

		public AIScriptTokenArgType AttachTiming { get; private set; }

		public AIScriptTokenArgType RemoveTiming { get; private set; }

		protected override int NON_FILTER_FIRST_OFFSET { get { return ATTACH_TIMING_OFFSET; } }

		public AIAttachStyle( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			var words = AIPlayTagInitializingUtility.SplitTagText( text );
			base.InitExpressions( words[0] );
			AttachTiming = AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[_exprList.Count - ATTACH_TIMING_OFFSET], null );
			RemoveTiming = AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[_exprList.Count - REMOVE_TIMING_OFFSET], null );
			Tag = words.Count > AIPlayTag.TAG_WORDS_LENTGH ? AIPlayTagInitializingUtility.CreateAIPlayTagFromWords( words[1], words[2], words[3] ) : null;
		}

		/// <summary>When the played card passes the trigger filters, the style's tag is attached to every receiver.</summary>
		public void CheckWhenPlayActivatorAndExecute( AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			if( !CheckTriggerLegal( situation.Actor, owner, playPtn, situation ) ) return;
			var receivers = GetTargets( owner, field, playPtn, situation );
			if( receivers == null ) return;
			AIAttachSkillUtility.AttachTagToAll( receivers, owner, field, Tag, RemoveTiming, null );
		}
	}
}
