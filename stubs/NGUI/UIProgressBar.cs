// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    /// <summary>The bar's fill, 0 to 1.</summary>
    public float value { get; set; }
}
