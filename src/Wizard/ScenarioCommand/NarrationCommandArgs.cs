/*
 * Parses narration arguments: 0 is the text id, 1 the voice id and 2 the optional display speed.
 * Without index 1 the narration is unvoiced, and without index 2 the scenario's default speed
 * applies.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class NarrationCommandArgs : CommandArgsBase
	{
		public string	TextId		{ get; private set; }
		public string	VoiceId		{ get; private set; }
		public int?		Speed		{ get; private set; }

		public NarrationCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => TextId		= value,
				value => VoiceId	= value,
				value => Speed		= int.Parse( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
