// Stand-in for the Spine runtime plug-in (not the real plug-in): a skeleton's data asset (its JSON, atlases and animator controller).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : Object
    {
        public TextAsset skeletonJSON;
        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];
        public Object controller;

        /// <summary>Drops the skeleton data read from the JSON; it is read again when next needed.</summary>
        public void Clear()
        {
        }
    }
}
