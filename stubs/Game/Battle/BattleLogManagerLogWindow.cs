// Stand-in for the game's battle engine (not the real engine): the window the battle log is shown in.
using UnityEngine;

public partial class BattleLogManager
{
	public GameObject _logWindow = new GameObject("LogWindow");
}
