// Stand-in for the game's battle engine (not the real engine): the ids of the cards whose skills
// attached skills to a card.
using System.Collections.Generic;

public class AttachedSkillsInfo
{
	public List<int> OwnerCardIdList { get; } = new List<int>();
}
