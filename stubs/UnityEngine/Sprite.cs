// Stand-in for UnityEngine (not the real engine): Sprite, a blank image.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
