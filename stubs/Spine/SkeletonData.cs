// Stand-in for the Spine runtime plug-in (not the real plug-in): the skins a skeleton's data holds.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public List<Skin> Skins { get; } = new List<Skin>();
    }
}
