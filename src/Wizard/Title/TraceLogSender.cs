/*
 * Sends the client info trace log and finishes only when the log sender's completion callback
 * runs; it never cancels.
 */
namespace Wizard.Title
{
	public class TraceLogSender : ITitleProc
	{
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get { return false; } }

        public void Start()
        {
            LocalLog.SendClientInfoTraceLog(() => IsFinished = true);
        }
	}
}
