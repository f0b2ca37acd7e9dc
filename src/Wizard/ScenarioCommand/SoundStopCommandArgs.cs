using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Slots: 0 fade time in seconds, then delay and cancel.
	/// </summary>
	public class SoundStopCommandArgs : CommandArgsBase
	{
		public float	FadeSec	{ get; private set; }

		public SoundStopCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => FadeSec	= float.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
