// Stand-in for the game's battle engine (not the real engine): the player's operations in battle.
public class OperateMgr
{
}
