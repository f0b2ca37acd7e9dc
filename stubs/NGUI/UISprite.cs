// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName { get; set; }

    /// <summary>Sizes the widget to its sprite; sprites are blank here, so the size stays.</summary>
    public void MakePixelPerfect()
    {
    }
}
