// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Types its label's text; nothing is drawn here, so the typing ends when Finish is called.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public void Finish()
    {
        EventDelegate.Execute(onFinished);
    }
}
