// Stand-in for the game's sound system (not the real one): nothing is played; it keeps the music
// that would be playing and the last sound effect, so callers can be checked.
public partial class SoundMgr
{
    public Bgm.BGM_TYPE? CurrentBgm { get; private set; }
    public Se.TYPE? LastSe { get; private set; }

    /// <summary>Sound effect cue sheets loaded.</summary>
    public readonly System.Collections.Generic.List<string> LoadedSeSheets = new System.Collections.Generic.List<string>();

    public void LoadSe(string cueSheetName, System.Action callback)
    {
        if (!LoadedSeSheets.Contains(cueSheetName)) LoadedSeSheets.Add(cueSheetName);
        if (callback != null) callback();
    }

    public void UnloadSe(string cueSheetName)
    {
        LoadedSeSheets.Remove(cueSheetName);
    }

    public void PlaySe(SoundDefine.SE_ID id)
    {
    }

    public void StopAllBGM(float fadeTime)
    {
        CurrentBgm = null;
    }

    public bool IsAllMute { get; private set; }

    public void AllMute(bool isMute)
    {
        IsAllMute = isMute;
    }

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

    /// <summary>The last voice asked for: its emotion and the skin speaking.</summary>
    public ClassCharaPrm.EmotionType? LastVoice { get; private set; }
    public int LastVoiceSkinId { get; private set; }

    public void PlayVoice(ClassCharaPrm.EmotionType emotion, int skinId, System.Collections.Generic.List<string> assetPathList, string option = "")
    {
        LastVoice = emotion;
        LastVoiceSkinId = skinId;
    }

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
