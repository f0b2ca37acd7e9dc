// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>Colours a widget by the button's state.</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public Color defaultColor { get; set; } = Color.white;

    public State state { get; private set; }

    public void SetState(State state, bool instant)
    {
        this.state = state;
    }

    /// <summary>Colours the widget for its state; nothing is drawn here.</summary>
    public void UpdateColor(bool instant)
    {
    }
}
