// Stand-in for the Spine runtime plug-in (not the real plug-in): a texture atlas asset of a skeleton.
using UnityEngine;

namespace Spine.Unity
{
    public class AtlasAssetBase : Object
    {
        /// <summary>Drops the atlas read from its text.</summary>
        public void Clear()
        {
        }

        /// <summary>Drops the atlas regions cached for it.</summary>
        public void ClearDataInCache()
        {
        }
    }
}
