// Stand-in for UnityEngine (not the real engine): the graphics API kinds.
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Direct3D11,
        OpenGLCore,
        Vulkan,
        Null,
    }
}
