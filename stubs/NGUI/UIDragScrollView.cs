// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>Lets a drag on its object scroll the scroll view; there is no input here.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
