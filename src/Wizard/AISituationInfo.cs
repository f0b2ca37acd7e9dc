using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// One simulated action (play, attack, evolve, turn start or end): who acts, on what, and what
	/// its preprocesses recorded. Tags read it to find their triggers and targets.
	/// </summary>
	public class AISituationInfo
	{
		/// <summary>Skill actions set off by one card in the action, run later by ExecuteAllSkillProcess.</summary>
		public class ProcessInfo
		{
			public AIVirtualCard TriggerCard { get; private set; }
			public AISituationTriggerInformation.TriggerType TriggerType { get; private set; }
			private readonly List<System.Action> _actions = new List<System.Action>();

			public ProcessInfo( AIVirtualCard triggerCard, AISituationTriggerInformation.TriggerType type )
			{
				TriggerCard = triggerCard;
				TriggerType = type;
			}

			public void AddExecutingAction( System.Action action )
			{
				_actions.Add( action );
			}

			public void Execute()
			{
				foreach( var action in _actions ) action();
			}
		}

		private readonly List<ProcessInfo> _processQueue = new List<ProcessInfo>();
		private ProcessInfo _currentProcess;

		public AIVirtualCard Actor { get; protected set; }
		public AIOperationType ActionType { get; protected set; }
		public AISelectedTargetInfoSet SelectedTargets { get; protected set; }
		public AIPreprocessRecorder PreprocessRecorder { get; private set; }
		/// <summary>The hand card the actor was played from (the actor itself when it did not change).</summary>
		public AIVirtualCard OriginalCard { get; protected set; }
		/// <summary>The cards the action discards, or null.</summary>
		public AIDiscardInfo DiscardInfo { get; private set; }
		/// <summary>How the action's skill removes its targets (None when it removes none).</summary>
		public AIRemovalType RemovalType { get; set; }
		/// <summary>The targets the cards' skills really took in the battle, or null.</summary>
		public List<RealSkillTargetAIVirtualInformation> RealTargetInformationList { get; set; }

		/// <summary>The first selected target, or null.</summary>
		public AIVirtualCard ActionTarget
		{
			get { return SelectedTargets != null && SelectedTargets.First != null && SelectedTargets.First.HasTarget ? SelectedTargets.First.Targets[0] : null; }
		}

		public AISituationInfo( AIVirtualCard actor, AIOperationType type, AISelectedTargetInfoSet targetSet )
		{
			Actor = actor;
			OriginalCard = actor;
			ActionType = type;
			SelectedTargets = targetSet ?? new AISelectedTargetInfoSet( null, null );
			PreprocessRecorder = new AIPreprocessRecorder();
		}

		public AISituationInfo( AIVirtualCard actor, AIOperationType type ) : this( actor, type, null ) { }

		public AISituationInfo( AIVirtualCard actor, AIVirtualCard target, AIVirtualCard secondTarget, AIOperationType type )
			: this( actor, type, new AISelectedTargetInfoSet( ToInfo( target ), ToInfo( secondTarget ) ) ) { }

		private static AISelectedTargetInfo ToInfo( AIVirtualCard card )
		{
			return new AISelectedTargetInfo( card == null ? null : new List<AIVirtualCard> { card } );
		}

		protected void SetDiscardInfo( AIDiscardInfo discard )
		{
			DiscardInfo = discard;
		}

		public ProcessInfo RegisterNewProcessInfo( AIVirtualCard triggerCard, AISituationTriggerInformation.TriggerType type )
		{
			var process = new ProcessInfo( triggerCard, type );
			_processQueue.Add( process );
			return process;
		}

		/// <summary>Makes process the one running, as ExecuteAllSkillProcess does.</summary>
		public void SetExecutingSkillProcess( ProcessInfo process )
		{
			_currentProcess = process;
		}

		public void InsertProcessesFirst( List<ProcessInfo> processes )
		{
			_processQueue.InsertRange( 0, processes );
		}

		/// <summary>Runs the registered processes in order, with those they register in turn.</summary>
		public void ExecuteAllSkillProcess()
		{
			while( _processQueue.Count > 0 )
			{
				_currentProcess = _processQueue[0];
				_processQueue.RemoveAt( 0 );
				_currentProcess.Execute();
			}
			_currentProcess = null;
		}

		public bool IsBanishTrigger()
		{
			return _currentProcess != null && _currentProcess.TriggerType == AISituationTriggerInformation.TriggerType.Banish;
		}

		public AIVirtualCard GetCurrentTriggerCard()
		{
			return _currentProcess == null ? null : _currentProcess.TriggerCard;
		}

		/// <summary>Base ids of the first selection's targets, or null.</summary>
		public List<int> GetTargetIdList()
		{
			var first = GetSituationTarget( AIScriptTokenArgType.SELECTED_TARGET );
			return first == null || !first.HasTarget ? null : first.Targets.ConvertAll( c => c.BaseId );
		}

		/// <summary>The selection a SELECTED_TARGET or SECOND_SELECTED_TARGET argument (or a TARGET_SELECT or SECOND_TARGET_SELECT select type) names.</summary>
		public AISelectedTargetInfo GetSituationTarget( AIScriptTokenArgType whichTarget )
		{
			if( SelectedTargets == null ) return null;
			return SelectedTargets.Get( whichTarget );
		}

		public bool IsTargetExists( AIScriptTokenArgType whichTarget )
		{
			var target = GetSituationTarget( whichTarget );
			return target != null && target.HasTarget;
		}

		/// <summary>Makes target the only target of the selection selectType names, keeping its removal type.</summary>
		public void SetSingleTargetInInfo( AIVirtualCard target, TargetSelectType type, AIScriptTokenArgType selectType )
		{
			var info = SelectedTargets.GetOrCreate( selectType );
			info.Targets = target == null ? null : new List<AIVirtualCard> { target };
			info.Type = type;
		}
	}
}
