// Stand-in for the game's movie player (not the real one): nothing is shown; a movie "plays"
// until Stop, which reports its end.
public static class MovieManager
{
    static System.Action s_callbackEnd;

    public static string PlayingMovie { get; private set; }

    public static void SetCallbackEnd(System.Action callback)
    {
        s_callbackEnd = callback;
    }

    public static void PlayWithSubtitles(string movieName)
    {
        PlayingMovie = movieName;
    }

    public static void Stop()
    {
        PlayingMovie = null;
        var callback = s_callbackEnd;
        s_callbackEnd = null;
        if (callback != null) callback();
    }
}
