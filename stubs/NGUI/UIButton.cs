// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A clickable button: a click runs onClick; a disabled button ignores clicks.</summary>
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string normalSprite { get; set; }

    public string pressedSprite { get; set; }

    public bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; SetState(value ? State.Normal : State.Disabled, true); }
    }

    /// <summary>A press of the button, as the input system would send it.</summary>
    public void OnClick()
    {
        if (isEnabled) {
            EventDelegate.Execute(onClick);
        }
    }
}
