/*
 * A title-screen step: Start begins it, and IsFinished and IsCanceled report how it ended.
 */
namespace Wizard.Title
{
    public interface ITitleProc
    {
        bool IsFinished { get; }

        bool IsCanceled { get; }

        void Start();
    }
}
