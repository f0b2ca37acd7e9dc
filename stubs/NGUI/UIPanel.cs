// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UIPanel : UIRect
{
    public float alpha = 1f;
    public int depth;

    public int sortingOrder;
}
