// Stand-in for UnityEngine (not the real engine): RaycastHit, where a ray hit; there is no physics.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; set; }
    }
}
