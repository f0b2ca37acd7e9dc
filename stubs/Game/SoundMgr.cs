// Stand-in for the game's sound system (not the real one): nothing is played; it keeps the music
// that would be playing and the last sound effect, so callers can be checked.
public class SoundMgr
{
    public Bgm.BGM_TYPE? CurrentBgm { get; private set; }
    public Se.TYPE? LastSe { get; private set; }

    public void PlaySe(Se.TYPE type)
    {
        LastSe = type;
    }

    /// <summary>Plays a sound effect by its cue name in the cue sheet.</summary>
    public void PlaySeByStr(string cueSheet, string cueName)
    {
        LastSeName = cueName;
    }

    public string LastSeName { get; private set; }

    public void PlayBGM(Bgm.BGM_TYPE type, float delay)
    {
        CurrentBgm = type;
    }

    /// <summary>Stops the music and starts type after the fade.</summary>
    public void Stop_Play_BGM(Bgm.BGM_TYPE type, System.Action callback, float fadeTime)
    {
        CurrentBgm = type;
        if (callback != null) callback();
    }
}
