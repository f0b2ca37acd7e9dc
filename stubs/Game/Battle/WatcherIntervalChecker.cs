// Stand-in for the game's battle engine (not the real engine): a watcher's disconnect or leave timer.
/// <summary>A watcher's timer: started, finished, and whether its notice is shown.</summary>
public class WatcherIntervalChecker
{
    private bool _isStarted;
    public bool isDisp { get; set; }

    public void StartChecker(string message) { _isStarted = true; }
    public void FinishChecker() { _isStarted = false; }
    public bool IsStarted() { return _isStarted; }
    public void EraseDisp() { isDisp = false; }
}
