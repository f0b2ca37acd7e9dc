/*
 * Passes unlocked chapters on. For a locked chapter it shows the unlock condition text, using the
 * event story form for event stories, and the chain stops there.
 */
using Cute;

namespace Wizard.Story.ChapterSelection.SelectionProcessing.Main
{
  public class UnlockConditionDialogDisplay : ProcessingBase
  {
    public override void Execute(Parameter param)
    {
      if (!param.ChapterData.IsLocked)
      {
        this.ExecuteNextProcessing(param);
      }
      else
      {
        string unlockConditionText = param.ChapterData.UnlockConditionText;
        if (param.StoryType == StoryType.EventStory)
          UnlockConditionDialog.OpenForEventStory(unlockConditionText);
        else
          UnlockConditionDialog.Open(unlockConditionText);
      }
    }
  }
}
