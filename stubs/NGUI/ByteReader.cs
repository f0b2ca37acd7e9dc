// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Text;

/// <summary>Reads UTF-8 bytes line by line.</summary>
public class ByteReader
{
    readonly byte[] mBuffer;
    int mOffset;

    public ByteReader(byte[] bytes)
    {
        mBuffer = bytes;
    }

    public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

    /// <summary>The next line without its line break, or null at the end.</summary>
    public string ReadLine()
    {
        if (!canRead) return null;
        int start = mOffset;
        while (mOffset < mBuffer.Length && mBuffer[mOffset] != (byte)'\n') mOffset++;
        int end = mOffset;
        if (mOffset < mBuffer.Length) mOffset++;
        if (end > start && mBuffer[end - 1] == (byte)'\r') end--;
        return Encoding.UTF8.GetString(mBuffer, start, end - start);
    }
}
