// Stand-in for the game's battle engine (not the real engine): a card's base parameters.
public partial class CardBasePrm
{
    /// <summary>The card classes in the order of their ids; MIN is the first class (the elf class).</summary>
    public enum ClanType
    {
        NONE = 0,
        /// <summary>The neutral cards, shared by every class.</summary>
        ALL = NONE,
        MIN = 1,
        ROYAL,
        WITCH,
        DRAGON,
        NECRO,
        VAMPIRE,
        BISHOP,
        NEMESIS,
        MAX,
        /// <summary>A leader of no single class (a skin for every class).</summary>
        SHADOW,
        NUM = MAX,
    }

    /// <summary>True for a real class, false for NONE or a value outside the classes.</summary>
    public static bool ClanTypeIsUseable(ClanType clanType)
    {
        return clanType >= ClanType.MIN && clanType <= ClanType.NEMESIS;
    }
}
