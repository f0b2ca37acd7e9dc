// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }

    public Material material { get; set; }
}
