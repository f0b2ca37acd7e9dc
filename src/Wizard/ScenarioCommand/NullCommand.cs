namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// An empty row: it does nothing and marks the boundary between steps.
	/// </summary>
	public class NullCommand : ICommand
	{
		public CommandInfo Info { get; } = new CommandInfo { IsNull = true };

		public void Execute( CommandExecutionMode mode ) {}
	}
}
