// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: the offset in pixels from its target.</summary>
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();

    /// <summary>Nothing is laid out here, so anchors have nothing to recompute.</summary>
    public void ResetAnchors()
    {
    }

    public void UpdateAnchors()
    {
    }

    /// <summary>Anchors every side to target; nothing is laid out here.</summary>
    public void SetAnchor(GameObject target)
    {
    }
}
