// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>Moves a factor from 0 to 1 over duration seconds, one step each frame, and samples it.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mFactor;
    bool mForward = true;
    EventDelegate.Callback mOnFinished;

    /// <summary>Runs once when the tween next reaches its end.</summary>
    public void SetOnFinished(EventDelegate.Callback del)
    {
        mOnFinished = del;
    }

    public float tweenFactor { get { return mFactor; } }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.enabled = true;
        return comp;
    }

    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void PlayForward()
    {
        mForward = true;
        enabled = true;
    }

    public void PlayReverse()
    {
        mForward = false;
        enabled = true;
    }

    /// <summary>Plays from the start again, forward, or backward when reversed.</summary>
    public void PlayPingPong(bool isReverse)
    {
        mForward = !isReverse;
        ResetToBeginning();
        enabled = true;
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
        Sample(mFactor, finished);
        if (finished)
        {
            enabled = false;
            EventDelegate.Callback onFinished = mOnFinished;
            mOnFinished = null;
            if (onFinished != null) onFinished();
        }
    }
}
