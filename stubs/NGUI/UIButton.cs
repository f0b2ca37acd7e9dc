// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>NGUI's click message: runs the button's delegates.</summary>
    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
