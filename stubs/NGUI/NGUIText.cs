// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}
