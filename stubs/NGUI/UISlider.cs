// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>A slider whose value runs from 0 to 1.</summary>
public class UISlider : UIProgressBar
{
}
