using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Slots: 0 sound name, 1 fade time in seconds, then delay and cancel.
	/// </summary>
	public class SoundPlayCommandArgs : CommandArgsBase
	{
		public string	Name	{ get; private set; }
		public float	FadeSec	{ get; private set; }

		public SoundPlayCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => Name	= value,
				value => FadeSec	= float.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
