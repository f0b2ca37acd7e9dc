using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Slot 0 a name (background, animation, tag or UI type), then delay and cancel.
	/// </summary>
	public class NameCommandArgs : CommandArgsBase
	{
		public string	Name	{ get; private set; }

		public NameCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => Name	= value,
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
