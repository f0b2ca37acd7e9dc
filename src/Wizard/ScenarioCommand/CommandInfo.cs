/*
 * Per-command flags that the controller reads: IsNull closes a step, IsEnd marks the final
 * command, SkipEndType stops skipping, Tag registers a jump target, and NextTag jumps after
 * execution.
 */
namespace Wizard.ScenarioCommand
{
	public class CommandInfo
	{
		public bool					IsNull		{ get; set;}
		public bool					IsEnd		{ get; set;}
		public ScenarioSkipEndType	SkipEndType	{ get; set;}
		public string				Tag			{ get; set;}
		public string				NextTag		{ get; set;}
		public string				TextId		{ get; set;}

		public CommandInfo()
		{
			IsNull			= false;
			IsEnd			= false;
			SkipEndType		= ScenarioSkipEndType.None;
			Tag				= null;
			NextTag			= null;
			TextId			= null;
		}
	}
}
