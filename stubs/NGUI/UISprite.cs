// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName { get; set; }

    public UIAtlas atlas { get; set; }

    /// <summary>How much of a filled sprite shows, 0 to 1.</summary>
    public float fillAmount { get; set; } = 1f;

    /// <summary>Sizes the widget to its sprite; sprites are blank here, so the size stays.</summary>
    public void MakePixelPerfect()
    {
    }
}
