// Stand-in for the game's sound system (not the real one), the part the scenario player calls:
// nothing is played; it keeps what would be playing by name and its volume.
public partial class SoundMgr
{
    public string CurrentBgmName { get; private set; }
    public float BgmVolume { get; private set; } = 1f;
    public string CurrentEnvSoundName { get; private set; }
    public float EnvSoundVolume { get; private set; } = 1f;
    public string LastVoiceName { get; private set; }
    public float MovieVolume { get; private set; } = 1f;

    public void PlayBgmByStr(string name, float fadeTime)
    {
        CurrentBgmName = name;
    }

    /// <summary>Stops the music after the fade, then calls back.</summary>
    public void StopBGM(System.Action callback, float fadeTime)
    {
        CurrentBgm = null;
        CurrentBgmName = null;
        if (callback != null) callback();
    }

    public void SetBgmVolume(float volume, float fadeTime)
    {
        BgmVolume = volume;
    }

    public void PlayEnvSound(string name, float fadeTime)
    {
        CurrentEnvSoundName = name;
    }

    public void StopEnvSound(float fadeTime)
    {
        CurrentEnvSoundName = null;
    }

    public void SetEnvSoundVolume(float volume, float fadeTime)
    {
        EnvSoundVolume = volume;
    }

    public void PlayVoiceByStr(string name)
    {
        LastVoiceName = name;
    }

    public void StopVoiceAll(float fadeTime)
    {
        LastVoiceName = null;
    }

    public void StopSeAll(float fadeTime)
    {
        LastSeName = null;
    }

    public void SetMovieVolume(float volume)
    {
        MovieVolume = volume;
    }
}
