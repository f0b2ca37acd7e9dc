// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>Pulls a scrolled panel to target.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;
}
