// Stand-in for the game's sound system (not the real one): nothing is played.
public class SoundMgr
{
}
