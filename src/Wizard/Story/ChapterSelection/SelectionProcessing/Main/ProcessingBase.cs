/*
 * Base for a step in a linked processing chain. Steps continue through ExecuteNextProcessing,
 * which stops silently when NextProcessing is null.
 */
namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public abstract class ProcessingBase : IProcessing
  {
    public abstract void Execute(Parameter param);

    public IProcessing NextProcessing { get; set; }

    protected void ExecuteNextProcessing(Parameter param)
    {
      if (this.NextProcessing == null)
        return;
      this.NextProcessing.Execute(param);
    }
  }
}
