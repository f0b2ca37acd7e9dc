// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;

/// <summary>One character of a bitmap font, with the kerning after each earlier character.</summary>
public class BMGlyph
{
    public int index;
    public int x;
    public int y;
    public int width;
    public int height;
    public int offsetX;
    public int offsetY;
    public int advance;
    public int channel;
    public List<int> kerning;

    public void SetKerning(int previousChar, int amount)
    {
        if (kerning == null) kerning = new List<int>();
        for (int i = 0; i < kerning.Count; i += 2)
        {
            if (kerning[i] == previousChar)
            {
                kerning[i + 1] = amount;
                return;
            }
        }
        kerning.Add(previousChar);
        kerning.Add(amount);
    }
}
