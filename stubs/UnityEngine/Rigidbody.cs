// Stand-in for UnityEngine (not the real engine): Rigidbody; there is no physics.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
