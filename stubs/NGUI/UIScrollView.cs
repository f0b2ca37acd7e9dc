// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>A dragged list clipped by its panel; ResetPosition puts the content back at its start.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    /// <summary>Run when the player starts to drag the list.</summary>
    public OnDragNotification onDragStarted;

    /// <summary>The panel that clips the list.</summary>
    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p : gameObject.AddComponent<UIPanel>();
        }
    }

    public Vector3 currentMomentum = Vector3.zero;

    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }

    /// <summary>Scroll bars are not drawn here.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
    }

    public void UpdateScrollbars()
    {
        UpdateScrollbars(true);
    }

    public void InvalidateBounds()
    {
    }

    /// <summary>Pulls the content back inside the panel; nothing is laid out here, so it stays.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        return false;
    }

    public void DisableSpring()
    {
    }
}
