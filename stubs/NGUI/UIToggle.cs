// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A check box; setting value to a new state runs onChange.</summary>
public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public UIWidget activeSprite;

    bool m_Value;

    public bool value
    {
        get { return m_Value; }
        set
        {
            if (m_Value == value) return;
            m_Value = value;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>NGUI's click message: a click flips the check.</summary>
    void OnClick()
    {
        value = !value;
    }

    /// <summary>Whether onChange runs for the value set at the start; kept, as nothing is set here at start.</summary>
    public bool NtIsFirstStartUseOnChange { get; private set; } = true;

    public void setNtIsFirstStartUseOnChange(bool isUse)
    {
        NtIsFirstStartUseOnChange = isUse;
    }

    public void Set(bool state)
    {
        value = state;
    }
}
