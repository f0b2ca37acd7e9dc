// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }

    public Material material { get; set; }

    /// <summary>Places the widget's rectangle (x, y from its pivot, width and height).</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
        this.width = (int)width;
        this.height = (int)height;
    }
}
