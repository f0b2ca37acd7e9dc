/*
 * Parses effect arguments: 0 is the effect file name, 1 the visibility cast to SHOW, 2 the delay
 * and 3 the delay-cancel flag. IsDisplay is not nullable, so without index 1 it holds the SHOW
 * value 0.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	using Format = ScenarioFormat;
	using Data   = ScenarioData;

	public class ItemEffectCommandArgs : CommandArgsBase
	{
		public string		FileName	{ get; private set; }
		public Format.SHOW	IsDisplay	{ get; private set; }

		public ItemEffectCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => FileName		= value,
				value => IsDisplay		= ( Format.SHOW )int.Parse( value ),
				value => SetDelayTime( value ),
				value => SetIsCancelDelayExec( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
