// Stand-in for UnityEngine (not the real engine): LODGroup; it holds its levels of detail.
namespace UnityEngine
{
    public class LODGroup : Component
    {
        LOD[] m_Lods = new LOD[0];

        public LOD[] GetLODs()
        {
            return m_Lods;
        }

        public void SetLODs(LOD[] lods)
        {
            m_Lods = lods;
        }
    }

    public struct LOD
    {
        public Renderer[] renderers;
    }
}
