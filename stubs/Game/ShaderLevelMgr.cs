// Stand-in for the game's 3D rendering (not the real renderer): the shader quality level holder.
using UnityEngine;

public class ShaderLevelMgr : MonoBehaviour
{
}
