/*
 * Parses choice arguments: index 0 is the text id, 1 the jump tag, and 2 an integer cast to
 * ScenarioResultType. There are no delay setters, so DelayTimeSec stays 0 and IsCancelDelayExec
 * stays false.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class ChoicesCommandArgs : CommandArgsBase
	{
		public string				TextId	{ get; private set; }
		public string				Tag		{ get; private set; }
		public ScenarioResultType?	Result	{ get; private set; }

		public ChoicesCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => TextId = value,
				value => Tag	= value,
				value => Result = ( ScenarioResultType )int.Parse( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
