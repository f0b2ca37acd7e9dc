// Stand-in for the game's battle engine (not the real engine): a card's master numbers, kinds and
// skill parameters, kept by card id.
using System.Collections.Generic;

public partial class CardBasePrm
{
	public enum CharaType
	{
		UNIT,
		/// <summary>A follower: the name the game's own code uses for UNIT.</summary>
		NORMAL = UNIT,
		SPELL,
		FIELD,
		CHANT_FIELD,
		CLASS,
	}

	public enum TribeType
	{
		NONE,
		WHITE_RITUAL,
	}

	private static readonly Dictionary<int, Wizard.CardParameter> _master = new Dictionary<int, Wizard.CardParameter>();

	public int CardId { get; set; }
	public int BaseCardId { get; set; }
	public int Rarity { get; set; }
	public int Cost { get; set; }
	public int Atk { get; set; }
	public int Life { get; set; }
	/// <summary>The turns an amulet counts down before it leaves play (0: none).</summary>
	public int ChantCount { get; set; }
	public CharaType CharType { get; set; }
	public List<TribeType> Tribes { get; set; } = new List<TribeType>();
	public List<SkillBuildInfo> SkillBuildInfos { get; set; } = new List<SkillBuildInfo>();

	public static void Register(Wizard.CardParameter prm)
	{
		_master[prm.CardId] = prm;
	}

	/// <summary>The card of this id: registered, else the battle's card master's, else a blank unit.</summary>
	public static Wizard.CardParameter Get(int cardId)
	{
		Wizard.CardParameter prm;
		return _master.TryGetValue(cardId, out prm) ? prm
			: Wizard.CardMaster.GetInstanceForBattle().GetCardParameterFromId(cardId) ?? new Wizard.CardParameter { CardId = cardId, BaseCardId = cardId };
	}
}
