/*
 * Parses message arguments: 0 is the message entry id, 1 the text id and 2 the optional display
 * speed. There are no delay setters, so DelayTimeSec stays 0.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class MessageCommandArgs : CommandArgsBase
	{
		public string	ID			{ get; private set; }
		public string	TextId		{ get; private set; }
		public int?		Speed		{ get; private set; }

		public MessageCommandArgs( Dictionary<int, string> argDatas )
		{
			var setFuncs = new System.Action<string>[]
			{
				value => ID			= value,
				value => TextId		= value,
				value => Speed		= int.Parse( value ),
			};
			SetArgs( setFuncs, argDatas );
		}
	}
}
