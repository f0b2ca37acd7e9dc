// Stand-in for the game's battle engine (not the real engine): how a card left play.
public class DeathTypeInfo
{
	public bool BanishDestroy { get; set; }
	public bool LeaveByGetOn { get; set; }
}
