// Stand-in for the game's sound system (not the real one): the music kinds.
public class Bgm
{
    public enum BGM_TYPE
    {
        TITLE,
        HOME,
    }
}
