// Stand-in for the Spine runtime plug-in (not the real plug-in): a skeleton's renderer and the data it draws; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
    }
}
