/*
 * Parses movie playback arguments: 0 is the movie id, used as the subtitles-list key, 1 the delay
 * and 2 the delay-cancel flag.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class MoviePlayCommandArgs : CommandArgsBase
	{
		public string	ID	{ get; private set; }

		public MoviePlayCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => ID = value,
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
