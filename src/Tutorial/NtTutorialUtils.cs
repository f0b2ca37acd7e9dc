/*
 * Records in PlayerPrefs whether each step of each page is done, using one key per page and step
 * id.
 */
using UnityEngine;

namespace Tutorial
{
    /// <summary>Keeps on the device which guidance steps of each page are done.</summary>
    public class NtTutorialUtils
    {
        private static NtTutorialUtils m_inst;

        public static NtTutorialUtils GetInstance()
        {
            if (m_inst == null)
            {
                m_inst = new NtTutorialUtils();
            }
            return m_inst;
        }

        public void SetTutorialPageIdFinished(NtTutorialPageId pageId, int tutorialId, bool isFinished)
        {
            // Saved at once, so the flag is kept even if the program stops before the usual save.
            PlayerPrefs.SetInt(Key(pageId, tutorialId), isFinished ? 1 : 0);
            PlayerPrefs.Save();
        }

        public bool IsTutorialPageIdFinished(NtTutorialPageId pageId, int tutorialId)
        {
            // A key that was never set reads 0, so that step counts as not done.
            return PlayerPrefs.GetInt(Key(pageId, tutorialId), 0) == 1;
        }

        static string Key(NtTutorialPageId pageId, int tutorialId)
        {
            // For example, BattlePage with step 7 gives the key NtTutorial_1_7.
            return "NtTutorial_" + (int)pageId + "_" + tutorialId;
        }
    }
}
