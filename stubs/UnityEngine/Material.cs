// Stand-in for UnityEngine (not the real engine): Material, holding its colour, texture and int properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            name = source.name;
            m_Ints = new Dictionary<string, int>(source.m_Ints);
        }

        public Shader shader { get; set; }

        /// <summary>
        /// This is a plain field whatever the shader; Unity reads the shader's main colour and logs
        /// an error if there is none.
        /// </summary>
        public Color color { get; set; }

        public Texture mainTexture { get; set; }

        public int GetInt(string name)
        {
            return m_Ints.TryGetValue(name, out int v) ? v : 0;
        }

        public void SetInt(string name, int value)
        {
            m_Ints[name] = value;
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.m_Ints = new Dictionary<string, int>(m_Ints);
            return copy;
        }
    }
}
