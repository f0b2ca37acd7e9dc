/*
 * Parses movie volume arguments: 0 is the volume as a float, 1 the delay and 2 the delay-cancel
 * flag; entries that are absent leave 0 or false.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class MovieVolumeCommandArgs : CommandArgsBase
	{
		public float	Volume	{ get; private set; }

		public MovieVolumeCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => Volume			= float.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
