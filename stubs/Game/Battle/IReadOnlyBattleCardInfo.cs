// Stand-in for the game's battle engine (not the real engine): what skill filters may read of a card.
namespace Wizard.Battle
{
	public interface IReadOnlyBattleCardInfo
	{
		CardParameter BaseParameter { get; }
		SkillApplyInformation SkillApplyInformation { get; }
		DeathTypeInfo DeathTypeInfo { get; }
		BattleCardBase MetamorphoseCard { get; }
		bool IsUnit { get; }
		bool IsClass { get; }
		bool IsSpell { get; }
		bool IsField { get; }
		bool IsChantField { get; }
		bool IsInplay { get; }
		bool IsDead { get; }
		bool IsEvolution { get; }
		bool IsReanimate { get; }
		bool HasSpellCharge { get; }
		int ChantCount { get; }
		int AttackableCount { get; }
		int MaxAttackableCount { get; }
		bool IsTribe(CardBasePrm.TribeType tribe);
	}
}
