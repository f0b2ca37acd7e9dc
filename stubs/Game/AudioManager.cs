// Stand-in for the game's audio middleware (not the real one): nothing is played; it keeps the cue
// sheets added, so callers can be checked.
using System.Collections.Generic;

public static class AudioManager
{
    public static List<string> CueSheets { get; } = new List<string>();

    /// <summary>Registers the cue sheet name, stored in file under folder.</summary>
    public static void AddCueSheet(string name, string file, string folder)
    {
        if (!CueSheets.Contains(name)) CueSheets.Add(name);
    }
}
