namespace Zenvalor
{
	/// <summary>The login queue the server may put the player in before the game starts.</summary>
	public class LoginQueueManager
	{
	}
}
