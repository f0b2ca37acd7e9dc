// Stand-in for UnityEngine (not the real engine): Renderer and MeshRenderer; they hold their materials and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;
        Material m_SharedMaterial;

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        Material[] m_Materials;

        /// <summary>The renderer's materials; the first is material.</summary>
        public Material[] materials
        {
            get { return m_Materials ?? (m_Materials = new[] { material }); }
            set { m_Materials = value; if (value != null && value.Length > 0) m_Material = value[0]; }
        }

        /// <summary>The renderer's materials as assets; here the same array as materials.</summary>
        public Material[] sharedMaterials
        {
            get { return materials; }
            set { materials = value; }
        }

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material((Shader)null);
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
            }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial ?? m_Material; }
            set { m_SharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
