/*
 * Base for chapter title panels, letting callers poll IsFinishInit until loading ends.
 */
using UnityEngine;

namespace Wizard.Story.ChapterSelection
{
  public abstract class TitlePanelBase : MonoBehaviour
  {
    public abstract bool IsFinishInit { get; }
  }
}
