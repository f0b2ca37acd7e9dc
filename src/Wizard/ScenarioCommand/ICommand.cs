/*
 * A scenario command exposes its info and runs in a chosen execution mode.
 */
namespace Wizard.ScenarioCommand
{
    public enum CommandExecutionMode
    {
        Normal = 0,

        /// <summary>
        /// Explicitly numbered 1, after Normal at 0.
        /// </summary>
        Skip = 1,
    }

    public interface ICommand
    {
        CommandInfo Info { get; }
        void Execute(CommandExecutionMode mode);
    }
}
