// Stand-in for the game's battle engine (not the real engine): the opponent's side.
public class BattleEnemy : BattlePlayer
{
}
