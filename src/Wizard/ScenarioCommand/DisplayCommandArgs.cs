/*
 * Argument set for show and hide commands, filling its properties from values keyed by slot.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Slots: 0 name, 1 show flag, 2 group, then delay and cancel.
	/// </summary>
	public class DisplayCommandArgs : CommandArgsBase
	{
		public string	Name	{ get; private set; }
		public ScenarioFormat.SHOW	IsDisplay	{ get; private set; }
		public int	Group	{ get; private set; }

		public DisplayCommandArgs( Dictionary<int, string> argDatas )
		{
			// The order of these setters is the slot order, so slot 3 goes to SetDelayTime; a
			// value in slot 1 or 2 that is not a number makes int.Parse throw.
			var setFuncs = new System.Action<string>[]
			{
				value => Name	= value,
				value => IsDisplay	= ( ScenarioFormat.SHOW )int.Parse( value ),
				value => Group	= int.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
