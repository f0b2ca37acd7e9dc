// Stand-in for the Unity engine (not the real engine): only the members the game calls.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32,
    }
}
