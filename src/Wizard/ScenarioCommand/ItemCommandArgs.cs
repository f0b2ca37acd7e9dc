/*
 * Parses item window arguments: 0 is the file name, 1 the visibility as an integer cast to SHOW, 2
 * the x position, 3 the delay and 4 the delay-cancel flag. The first three stay null when absent,
 * which ItemCommand treats as no change.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	using Format = ScenarioFormat;
	using Data   = ScenarioData;

	public class ItemCommandArgs : CommandArgsBase
	{
		public string			FileName	{ get; private set; }
		public Format.SHOW?		IsDisplay	{ get; private set; }
		public float?			PosX		{ get; private set; }

		public ItemCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => FileName		= value,
				value => IsDisplay		= ( Format.SHOW )int.Parse( value ),
				value => PosX			= float.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
