// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>A sprite atlas; art is blank here, so it is only its name.</summary>
public class UIAtlas : MonoBehaviour
{
}
