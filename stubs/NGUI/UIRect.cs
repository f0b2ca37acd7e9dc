// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>A rectangle that may be anchored to other objects; nothing is laid out here, so anchors are only kept.</summary>
public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: the offset in pixels from its target.</summary>
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    /// <summary>Nothing is laid out here, so anchors have nothing to recompute.</summary>
    public void ResetAnchors()
    {
    }

    public void UpdateAnchors()
    {
    }

    public void ResetAndUpdateAnchors()
    {
        ResetAnchors();
        UpdateAnchors();
    }

    /// <summary>Anchors every side to target; nothing is laid out here.</summary>
    public void SetAnchor(GameObject target)
    {
    }
}
