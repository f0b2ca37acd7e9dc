// Stand-in for the game's 3D effect system (not the real one): the effects of a 3D leader model; nothing is drawn.
using UnityEngine;

public class Effect3dInformation : MonoBehaviour
{
}
