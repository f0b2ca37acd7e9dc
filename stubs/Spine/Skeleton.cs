// Stand-in for the Spine runtime plug-in (not the real plug-in): a skeleton holds its data and the skin it wears.
using System;
using System.Linq;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData Data { get; } = new SkeletonData();

        public Skin Skin { get; private set; }

        /// <summary>The seconds the skeleton has been advanced.</summary>
        public float Time { get; private set; }

        /// <summary>Wears the skin of that name; throws as Spine does when the data has none.</summary>
        public void SetSkin(string skinName)
        {
            Skin skin = Data.Skins.FirstOrDefault(s => s.Name == skinName);
            if (skin == null) throw new ArgumentException("Skin not found: " + skinName, "skinName");
            Skin = skin;
        }

        public void Update(float delta)
        {
            Time += delta;
        }
    }
}
