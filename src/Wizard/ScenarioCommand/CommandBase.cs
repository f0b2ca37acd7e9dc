/*
 * Holds the shared scenario context and the parsed arguments for every command. Execution goes
 * through the scenario system's delayed execution, so subclasses implement only DerivedExecute.
 */
using System;

namespace Wizard.ScenarioCommand
{
	public abstract class CommandBase : ICommand
	{
		protected ScenarioUI		ScenarioView		{ get; }
		protected Scenario			ScenarioSystem		{ get; }
		protected CommandController	CommandController	{ get; }
		protected CommandArgsBase	BaseArgs			{ get; }

		public CommandInfo	Info			{ get; } = new CommandInfo();

		/// <summary>
		/// Leaves the context and BaseArgs null; only Info is set.
		/// </summary>
		public CommandBase() {}

		public CommandBase( CommandCtorParam param, Type argsType )
		{
			ScenarioView		= param.ScenarioView;
			ScenarioSystem		= param.ScenarioSystem;
			CommandController	= param.CommandController;
			// The args type must have a public constructor that takes the argument dictionary. It
			// runs before the subclass constructor body, so subclasses can already read BaseArgs
			// there.
			BaseArgs			= ( CommandArgsBase )Activator.CreateInstance( argsType, new object[] { param.ArgDatas } );
		}

		public void Execute( CommandExecutionMode mode )
		{
			ScenarioSystem.Exec( BaseArgs.DelayTimeSec, () => DerivedExecute( mode ), BaseArgs.IsCancelDelayExec );
		}

		protected abstract void DerivedExecute( CommandExecutionMode mode );
	}
}
