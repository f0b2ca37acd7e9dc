// Stand-in for the game's battle engine (not the real engine): actions queued to send to the battle server.
using System.Collections.Generic;

public class RegisterActionManager
{
	public List<object> Actions { get; } = new List<object>();

	public void Add(object action)
	{
		Actions.Add(action);
	}
}
