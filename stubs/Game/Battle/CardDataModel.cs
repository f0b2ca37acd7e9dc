// Stand-in for the game's battle engine (not the real engine): one card as the battle server sends it.
using System.Collections.Generic;

public class CardDataModel
{
	public int Index { get; set; }
	public int CardId { get; set; }
	public bool isOpponent { get; set; }
	public bool IsInvoked { get; set; }
	public int publishedActiveSkillCount { get; set; }
	public string AttachTarget { get; set; } = string.Empty;
	public List<int> SkillKeyCardIdList { get; set; } = new List<int>();
	public List<NetworkBattleDefine.NetworkCardPlaceState> ToStateList { get; set; } = new List<NetworkBattleDefine.NetworkCardPlaceState>();
}
