// Stand-in for the game's battle engine (not the real engine): cards to check against the battle
// server's answer.
using System.Collections.Generic;

public class NetworkBattleSetupCardEventBase
{
	public List<CardDataModel> MetamorphoseOptionTargetDeckValidateCards { get; } = new List<CardDataModel>();

	public void AddMetamorphoseOptionTargetDeckValidateCard(SkillBase skill, CardDataModel card, int index)
	{
		MetamorphoseOptionTargetDeckValidateCards.Add(card);
	}
}
