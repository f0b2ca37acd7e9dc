// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>A bitmap font; nothing is drawn, so refreshing its UVs and labels does nothing here.</summary>
public class UIFont : MonoBehaviour
{
    public BMFont bmFont = new BMFont();

    public void UpdateUVRect()
    {
    }

    public void MarkAsChanged()
    {
    }
}
