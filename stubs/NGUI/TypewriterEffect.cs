// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Types the text of the label on its object, charsPerSecond characters a second, from when it is
/// enabled or reset; at the end the whole text shows and onFinished runs. Finish (a tap) ends the
/// typing at once.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    int mCurrentOffset;
    float mNextChar;
    bool mReset = true;
    bool mActive;

    /// <summary>True while the text is being typed.</summary>
    public bool isActive
    {
        get { return mActive; }
    }

    /// <summary>Types the label's text from its start.</summary>
    public void ResetToBeginning()
    {
        Finish();
        mReset = true;
        mActive = true;
        mNextChar = 0f;
        mCurrentOffset = 0;
        Update();
    }

    /// <summary>Shows the whole text and runs onFinished, if typing.</summary>
    public void Finish()
    {
        if (!mActive)
        {
            return;
        }
        mActive = false;
        if (!mReset)
        {
            mCurrentOffset = mFullText.Length;
            mLabel.text = mFullText;
        }
        EventDelegate.Execute(onFinished);
    }

    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    void OnDisable()
    {
        Finish();
    }

    void Update()
    {
        if (!mActive)
        {
            return;
        }
        if (mReset)
        {
            mCurrentOffset = 0;
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel.text;
        }
        while (mCurrentOffset < mFullText.Length && mNextChar <= Time.realtimeSinceStartup)
        {
            mCurrentOffset++;
            float delay = 1f / Mathf.Max(1, charsPerSecond);
            mNextChar = mNextChar == 0f ? Time.realtimeSinceStartup + delay : mNextChar + delay;
            mLabel.text = mFullText.Substring(0, mCurrentOffset);
        }
        if (mCurrentOffset >= mFullText.Length)
        {
            mLabel.text = mFullText;
            mActive = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
