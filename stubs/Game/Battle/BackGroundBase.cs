// Stand-in for the game's battle engine (not the real engine): the battle's background.
public class BackGroundBase
{
}
