// Stand-in for the Spine runtime plug-in (not the real plug-in): a skeleton driven by an Animator; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonMecanim : SkeletonRenderer
    {
        public Skeleton skeleton { get; set; } = new Skeleton();
    }
}
