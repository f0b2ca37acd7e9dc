// Stand-in for the AntiCheat plug-in (not the real plug-in): a speed-hack detector that compares
// the game clock with the machine clock and calls back when the game runs faster.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    public class SpeedHackDetector : MonoBehaviour
    {
        public static SpeedHackDetector Instance { get; private set; }

        private Action m_OnDetected;
        private float m_Interval;
        private int m_MaxFalsePositives;
        private float m_CoolDown;
        private int m_FalsePositives;
        private float m_NextCheck;
        private float m_LastGameTime;
        private DateTime m_LastRealTime;

        /// <summary>Checks every interval seconds; detection is reported after maxFalsePositives+1 fast checks.</summary>
        public static void StartDetection(Action callback, float interval, int maxFalsePositives, int coolDown)
        {
            if (Instance == null)
            {
                Instance = new GameObject("SpeedHackDetector").AddComponent<SpeedHackDetector>();
            }
            Instance.m_OnDetected = callback;
            Instance.m_Interval = interval;
            Instance.m_MaxFalsePositives = maxFalsePositives;
            Instance.m_CoolDown = coolDown;
            Instance.m_LastGameTime = Time.realtimeSinceStartup;
            Instance.m_LastRealTime = DateTime.UtcNow;
            Instance.m_NextCheck = Time.realtimeSinceStartup + interval;
        }

        void Update()
        {
            if (m_OnDetected == null || Time.realtimeSinceStartup < m_NextCheck) return;
            float game = Time.realtimeSinceStartup - m_LastGameTime;
            double real = (DateTime.UtcNow - m_LastRealTime).TotalSeconds;
            m_LastGameTime = Time.realtimeSinceStartup;
            m_LastRealTime = DateTime.UtcNow;
            m_NextCheck = Time.realtimeSinceStartup + m_Interval;
            if (game > real * 1.5 + 0.1)
            {
                if (++m_FalsePositives > m_MaxFalsePositives)
                {
                    m_FalsePositives = 0;
                    m_NextCheck += m_CoolDown;
                    m_OnDetected();
                }
            }
            else
            {
                m_FalsePositives = 0;
            }
        }
    }
}
