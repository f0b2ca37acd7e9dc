/*
 * Does no work: Start marks the step finished immediately, and IsCanceled is always false.
 */
namespace Wizard.Title
{
    public class SocialAchievementSignIn : ITitleProc
    {
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get { return false; } }

        public void Start()
        {
            this.IsFinished = true;
        }
    }
}
