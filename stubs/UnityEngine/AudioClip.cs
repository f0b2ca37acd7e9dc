// Stand-in for UnityEngine (not the real engine): AudioClip, a blank sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
