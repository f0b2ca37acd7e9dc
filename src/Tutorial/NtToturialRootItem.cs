using UnityEngine;

namespace Tutorial
{
    /// <summary>
    /// Base of the parts a guidance step shows: shown until clicked, then finished.
    /// </summary>
    public class NtToturialRootItem : MonoBehaviour
    {
        bool mIsFinished;

        public void Show(bool isShow, bool isImmediately)
        {
            if (isShow)
            {
                mIsFinished = false;
            }
            gameObject.SetActive(isShow);
        }

        public void SetFinished(bool isFinished)
        {
            mIsFinished = isFinished;
        }

        public bool isFinised()
        {
            return mIsFinished;
        }

        /// <summary>NGUI's click message on the part.</summary>
        void OnClick()
        {
            SetFinished(true);
        }
    }
}
