using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// One simulated action (play, attack, evolve, turn start or end): who acts, on what, and what
	/// its preprocesses recorded. Tags read it to find their triggers and targets.
	/// </summary>
	public class AISituationInfo
	{
		public AIVirtualCard Actor { get; protected set; }
		public AIOperationType ActionType { get; protected set; }
		public AISelectedTargetInfoSet SelectedTargets { get; protected set; }
		public AIPreprocessRecorder PreprocessRecorder { get; private set; }

		/// <summary>The first selected target, or null.</summary>
		public AIVirtualCard ActionTarget
		{
			get { return SelectedTargets != null && SelectedTargets.First != null && SelectedTargets.First.HasTarget ? SelectedTargets.First.Targets[0] : null; }
		}

		public AISituationInfo( AIVirtualCard actor, AIOperationType type, AISelectedTargetInfoSet targetSet )
		{
			Actor = actor;
			ActionType = type;
			SelectedTargets = targetSet;
			PreprocessRecorder = new AIPreprocessRecorder();
		}

		public AISituationInfo( AIVirtualCard actor, AIOperationType type ) : this( actor, type, null ) { }

		public AISituationInfo( AIVirtualCard actor, AIVirtualCard target, AIVirtualCard secondTarget, AIOperationType type )
			: this( actor, type, new AISelectedTargetInfoSet( ToInfo( target ), ToInfo( secondTarget ) ) ) { }

		private static AISelectedTargetInfo ToInfo( AIVirtualCard card )
		{
			return new AISelectedTargetInfo( card == null ? null : new List<AIVirtualCard> { card } );
		}

		/// <summary>The selection a SELECTED_TARGET or SECOND_SELECTED_TARGET argument names.</summary>
		public AISelectedTargetInfo GetSituationTarget( AIScriptTokenArgType whichTarget )
		{
			if( SelectedTargets == null ) return null;
			return whichTarget == AIScriptTokenArgType.SECOND_SELECTED_TARGET ? SelectedTargets.Second : SelectedTargets.First;
		}
	}
}
