/*
 * A battle-result step that executes with a Parameter and holds a settable link to the next step.
 */
namespace Wizard.Story.ChapterSelection.SelectionProcessing.BattleResult
{
    public interface IProcessing
    {
        IProcessing NextProcessing { get; set; }

        void Execute(Parameter param);
    }
}
