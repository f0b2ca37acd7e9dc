/*
 * Bundles the constructor inputs of one command: the view, the scenario system, the owning
 * controller and the parsed argument dictionary, which CommandBase passes to the args type's
 * constructor.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public class CommandCtorParam
	{
		public ScenarioUI						ScenarioView		{ get; }
		public Scenario							ScenarioSystem		{ get; }
		public CommandController				CommandController	{ get; }
		public Dictionary<int, string>			ArgDatas			{ get; }

		public CommandCtorParam( ScenarioUI view, Scenario system, CommandController controller, Dictionary<int, string> argDatas )
		{
			ScenarioView		= view;
			ScenarioSystem		= system;
			CommandController	= controller;
			ArgDatas			= argDatas;
		}
	}
}
