/*
 * Parses fade arguments: index 0 is the duration in seconds, 1 the delay and 2 the delay-cancel
 * flag; entries that are absent leave 0 or false.
 */
using System;
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class FadeCommandArgs : CommandArgsBase
	{
		public float TimeSec	{ get; private set; }

		public FadeCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => TimeSec		= float.Parse(value),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
