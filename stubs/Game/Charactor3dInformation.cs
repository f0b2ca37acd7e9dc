// Stand-in for the game's 3D leader models (not the real ones): a model and the quad it is shown on; nothing is drawn.
using UnityEngine;

public class Charactor3dInformation : MonoBehaviour
{
    /// <summary>The quad the model is drawn on when not drawn into a render texture.</summary>
    public GameObject Quad;

    /// <summary>Sets the model's meshes up with the given materials; there are none to set here.</summary>
    public void InitializeMesh(Material bodyMaterial, Material faceMaterial)
    {
    }
}
