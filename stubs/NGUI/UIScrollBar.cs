// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
