// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UIPanel : UIRect
{
    public float alpha = 1f;
    public int depth;
    public int sortingOrder;

    /// <summary>Nothing is clipped here: a widget is visible while it is active in the hierarchy.</summary>
    public bool IsVisible(UIWidget w)
    {
        return w != null && w.gameObject.activeInHierarchy;
    }
}
