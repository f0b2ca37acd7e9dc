using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Slots: 0 result as an integer enum value, 1 tag jumped to when the scenario's result is that value, then delay and cancel.
	/// </summary>
	public class TransitionConditionCommandArgs : CommandArgsBase
	{
		public ScenarioResultType	Result	{ get; private set; }
		public string	Tag	{ get; private set; }

		public TransitionConditionCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => Result	= ( ScenarioResultType )int.Parse( value ),
				value => Tag	= value,
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
