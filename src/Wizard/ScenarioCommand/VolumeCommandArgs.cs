using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Slots: 0 volume, 1 fade time in seconds, then delay and cancel.
	/// </summary>
	public class VolumeCommandArgs : CommandArgsBase
	{
		public float	Volume	{ get; private set; }
		public float	FadeSec	{ get; private set; }

		public VolumeCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => Volume	= float.Parse( value ),
				value => FadeSec	= float.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
