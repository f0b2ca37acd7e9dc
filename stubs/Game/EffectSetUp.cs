// Stand-in for the game's effects (not the real ones): sets up a particle effect's materials.
using UnityEngine;

/// <summary>Reports when the effect's materials are set; there are none to set here.</summary>
public class EffectSetUp : MonoBehaviour
{
    public bool isFinished = true;
}
