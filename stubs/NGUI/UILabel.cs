// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    public string text { get; set; } = "";
    public int fontSize { get; set; } = 16;
    public Overflow overflowMethod { get; set; }
    public Color effectColor = Color.black;

    /// <summary>
    /// The [url=...] link under a world position. Nothing is drawn here, so the text is laid out
    /// on one line from the label's position, one unit a character.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        int index = Mathf.FloorToInt(worldPos.x - transform.position.x);
        foreach (Match m in Regex.Matches(text ?? "", @"\[url=([^\]]*)\](.*?)\[/url\]"))
        {
            if (index >= m.Index && index < m.Index + m.Length) return m.Groups[1].Value;
        }
        return null;
    }

    /// <summary>Loads the label's font; fonts are blank here.</summary>
    public void InitializeFont()
    {
    }

    /// <summary>Lays the text out; nothing is drawn here, so the size stays.</summary>
    public void ProcessText()
    {
    }
}
