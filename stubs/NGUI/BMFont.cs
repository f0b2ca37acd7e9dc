// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;

/// <summary>The glyphs and sizes of a bitmap font.</summary>
public class BMFont
{
    public int charSize;
    public int baseOffset;
    public int texWidth;
    public int texHeight;
    public string spriteName;

    readonly Dictionary<int, BMGlyph> mDict = new Dictionary<int, BMGlyph>();

    public BMGlyph GetGlyph(int index, bool createIfMissing)
    {
        BMGlyph glyph;
        if (!mDict.TryGetValue(index, out glyph) && createIfMissing)
        {
            glyph = new BMGlyph { index = index };
            mDict.Add(index, glyph);
        }
        return glyph;
    }

    public void Clear()
    {
        mDict.Clear();
    }
}
