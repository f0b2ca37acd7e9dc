/*
 * Rebuilds the glyph, kerning and texture data of up to two UIFonts from BMFont text descriptions
 * when the object starts, and keeps the object alive across scene loads. Rebind parses each font's
 * TextAsset when one is set, then refreshes the font's UV rect and marks it changed. Load reads
 * the bytes line by line and splits each line on spaces into key=value tokens. It dispatches on
 * the first token (char, kerning, common, page) and reads every field by its position, not its
 * key. Parsing stops at the first empty line, or with a logged error on a malformed line, which
 * leaves the font partly filled.
 */
using UnityEngine;

/// <summary>
/// This is a convenience class you can use to automatically re-find references.
/// Simply drop it on your UIFont, drop a reference to your textures into "Texture1" and when you click the "Rebind" button, it will
/// find all affected labels and update their references.
/// </summary>
public class FontTextRefRefind : MonoBehaviour
{
    [SerializeField]
    public UIFont font_first;

    [SerializeField]
    public TextAsset ref_first;

    [SerializeField]
    public UIFont font_second;

    [SerializeField]
    public TextAsset ref_second;

    private void Start()
    {
        // The object and its fonts' refreshed data outlive scene loads; Rebind runs once here,
        // when Start is called.
        DontDestroyOnLoad(gameObject);
        Rebind();
    }

    /// <summary>
    /// Rebind the font</summary>
    public void Rebind()
    {
        // Each font is handled on its own, and a missing TextAsset skips parsing but still
        // refreshes the UV rect and change state.
        if (font_first != null)
        {
            if (ref_first != null) Load(font_first.bmFont, NGUITools.GetHierarchy(font_first.gameObject), ref_first.bytes);
            font_first.UpdateUVRect();
            font_first.MarkAsChanged();
        }

        if (font_second != null)
        {
            if (ref_second != null) Load(font_second.bmFont, NGUITools.GetHierarchy(font_second.gameObject), ref_second.bytes);   
            font_second.UpdateUVRect();
            font_second.MarkAsChanged();
        }
    }

    /// <summary>
    /// Load the specified font.</summary>
    public static void Load(BMFont font, string name, byte[] bytes)
    {
        // Clear is called before the null check, so it happens whether or not bytes are given.
        font.Clear();

        if (bytes != null)
        {
            // Check to see if it's a Fnt file
            ByteReader reader = new ByteReader(bytes);
            char[] split = new char[] { ' ' };

            while (reader.canRead)
            {
                string line = reader.ReadLine();
                // An empty line ends parsing, even if the reader could still return further lines.
                if (string.IsNullOrEmpty(line)) break;

                // RemoveEmptyEntries keeps the field indices fixed when tokens are separated by
                // several spaces; "char  id=65 x=2" gives ["char", "id=65", "x=2"].
                string[] arr = line.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
                int len = arr.Length;

                if (arr[0] == "char")
                {
                    // channel
                    int channel = (len > 10) ? GetInt(arr[10]) : 15;

                    // Index 9 holds the page, and any page above zero aborts the whole load.
                    if (len > 9 && GetInt(arr[9]) > 0)
                    {
                        Debug.LogError("Your font was exported with more than one texture. Only one texture is supported by NGUI.\n" +
                            "You need to re-export your font, enlarging the texture's dimensions until everything fits into just one texture.");
                        return;
                    }

                    // Nine tokens are needed to read the fields from the id at index 1 to the
                    // advance at index 8.
                    if (len > 8)
                    {
                        int charValue = GetInt(arr[1]);
                        BMGlyph glyph = font.GetGlyph(charValue, true);

                        // The null check covers GetGlyph returning no glyph, in which case the
                        // line is skipped.
                        if (glyph != null)
                        {
                            glyph.x = GetInt(arr[2]);
                            glyph.y = GetInt(arr[3]);
                            glyph.width = GetInt(arr[4]);
                            glyph.height = GetInt(arr[5]);
                            glyph.offsetX = GetInt(arr[6]);
                            glyph.offsetY = GetInt(arr[7]);
                            glyph.advance = GetInt(arr[8]);
                            glyph.channel = channel;
                        }
                    }
                    else
                    {
                        Debug.LogError("Unexpected number of entries for the 'char' field (" + name + ", " + arr.Length.ToString() + "):\n" + line);
                        return;
                    }
                }
                else if (arr[0] == "kerning")
                {
                    // Kerning
                    if (len > 3)
                    {
                        // The kerning amount is stored on the second glyph and keyed by the first;
                        // "kerning first=65 second=86 amount=-2" calls SetKerning(65, -2) on glyph
                        // 86.
                        int first = GetInt(arr[1]);
                        int second = GetInt(arr[2]);
                        int offset = GetInt(arr[3]);

                        BMGlyph glyph = font.GetGlyph(second, true);
                        if (glyph != null) glyph.SetKerning(first, offset);
                    }
                    else
                    {
                        Debug.LogError("Unexpected number of entries for the 'kerning' field (" + name + ", " + arr.Length.ToString() + "):\n" + line);
                        return;
                    }
                }
                else if (arr[0] == "common")
                {
                    // Texture dimensions
                    if (len > 5)
                    {
                        // Positions 1 to 5 are read in order as char size, base offset, texture
                        // width, texture height and page count.
                        font.charSize = GetInt(arr[1]);
                        font.baseOffset = GetInt(arr[2]);

                        font.texWidth = GetInt(arr[3]);
                        font.texHeight = GetInt(arr[4]);
                        int pages = GetInt(arr[5]);

                        // A page count of zero also fails here, because exactly one is required.
                        if (pages != 1)
                        {
                            Debug.LogError("Font '" + name + "' must be created with only 1 texture, not " + pages);
                            return;
                        }
                    }
                    else
                    {
                        Debug.LogError("Unexpected number of entries for the 'common' field (" + name + ", " + arr.Length.ToString() + "):\n" + line);
                        return;
                    }
                }
                else if (arr[0] == "page")
                {
                    // Page definitions
                    if (len > 2)
                    {
                        // Takes the value of token 2, strips the quotes and then any ".png" or
                        // ".tga" text; file="font.png" becomes font.
                        font.spriteName = GetString(arr[2]).Replace("\"", "");
                        font.spriteName = font.spriteName.Replace(".png", "");
                        font.spriteName = font.spriteName.Replace(".tga", "");
                    }
                }
            }
        }
    }

    static string GetString(string s)
    {
        int idx = s.IndexOf('=');
        // A token without '=' yields an empty string, which GetInt turns into 0.
        return (idx == -1) ? "" : s.Substring(idx + 1);
    }

    static int GetInt(string s)
    {
        int val = 0;
        // TryParse leaves val at 0 when parsing fails, so "x=12" gives 12 and "x=abc" gives 0.
        int.TryParse(GetString(s), out val);
        return val;
    }
}
