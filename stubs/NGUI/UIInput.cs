// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A text input: setting a new value runs onChange; Submit runs onSubmit, losing focus runs onDeselect.</summary>
public class UIInput : MonoBehaviour
{
    /// <summary>The input whose event lists are running.</summary>
    public static UIInput current;

    public enum KeyboardType
    {
        Default,
        ASCIICapable,
        NumbersAndPunctuation,
        URL,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress,
    }

    public KeyboardType keyboardType;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onDeselect = new List<EventDelegate>();

    /// <summary>Most characters the input takes; 0 for no limit.</summary>
    public int characterLimit;
    public UILabel label;
    public Color DefaultColor = Color.white;
    public Color activeTextColor = Color.white;

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            Run(onChange);
        }
    }

    /// <summary>The player pressed enter.</summary>
    public void Submit()
    {
        Run(onSubmit);
    }

    /// <summary>The input lost focus.</summary>
    public void Deselect()
    {
        Run(onDeselect);
    }

    void Run(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(list);
        current = previous;
    }
}
