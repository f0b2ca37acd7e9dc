// Stand-in for the game's battle engine (not the real engine): the battle result screen.
/// <summary>The result screen's parts; nothing is drawn here.</summary>
public class BattleResultUIController
{
}
