using UnityEngine;

/// <summary>The arena screens' shared layout: the offsets their panels slide in from.</summary>
public class ArenaUIBase : UIBase
{
	public static readonly Vector3 LEADER_ENTRY_POSITION = new Vector3(600f, 0f, 0f);
	public static readonly Vector3 WINDOW_ENTRY_POSITION = new Vector3(-600f, 0f, 0f);
	public static readonly Vector3 BATTLE_BUTTON_ENTRY_POSITION = new Vector3(600f, 0f, 0f);
}
