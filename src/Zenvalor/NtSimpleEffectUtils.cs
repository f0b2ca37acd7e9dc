/*
 * Lazily created singleton that reports a memory quality level. The level is computed on the first
 * request and then cached, and None marks the not-yet-computed state.
 */
using UnityEngine;

namespace Zenvalor
{
    public class NtSimpleEffectUtils
    {
        public enum MemoryQualityLevel
        {
            None = 0,
            Level_1 = 1,
            Level_2 = 2,
            Level_3 = 3,
        }
        
        private static NtSimpleEffectUtils m_inst;

        private MemoryQualityLevel _memoryQualityLevel;

        //low-end device
        private readonly float _lowMemoryAmount = 256.0f;
        // 2048:2.0G.
        private readonly float _lowMemoryAmount1 = 2048.0f;

        private NtSimpleEffectUtils()
        {
        }

        public static NtSimpleEffectUtils GetInstance()
        {
            if (m_inst == null)
            {
                m_inst = new NtSimpleEffectUtils();
            }
            return m_inst;
        }

        public MemoryQualityLevel GetMemoryQualityLevel()
        {
            // CheckMemoryQuality sets Level_3, which is not None. It therefore runs only on the
            // first call, and later calls return the cached value.
            if (_memoryQualityLevel == MemoryQualityLevel.None)
            {
                CheckMemoryQuality();
            }

            return _memoryQualityLevel;
        }

        private void CheckMemoryQuality()
        {
            _memoryQualityLevel = MemoryQualityLevel.Level_3;
        }
    }
}
