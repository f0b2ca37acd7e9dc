// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A disabled button takes no clicks.</summary>
    public bool isEnabled = true;

    /// <summary>A press of the button, as NGUI sends it: runs onClick.</summary>
    public void OnClick()
    {
        if (!isEnabled) return;
        EventDelegate.Execute(onClick);
    }
}
