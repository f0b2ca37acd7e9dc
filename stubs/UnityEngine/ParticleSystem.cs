// Stand-in for UnityEngine (not the real engine): ParticleSystem; it holds its settings and emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
        }

        /// <summary>The texture sheet settings; a view on the system, as in Unity, so a set goes to the system.</summary>
        public struct TextureSheetAnimationModule
        {
            readonly ParticleSystem m_System;

            internal TextureSheetAnimationModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxCurve startFrame
            {
                get { return m_System.m_StartFrame; }
                set { m_System.m_StartFrame = value; }
            }
        }

        MinMaxCurve m_StartFrame;

        public TextureSheetAnimationModule textureSheetAnimation
        {
            get { return new TextureSheetAnimationModule(this); }
        }
    }

    public enum ParticleSystemCurveMode
    {
        Constant,
        Curve,
        TwoCurves,
        TwoConstants,
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
