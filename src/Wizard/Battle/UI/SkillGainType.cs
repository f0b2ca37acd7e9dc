/*
 * Lists the abilities a card can gain in battle, each with an explicit number from 0 to 39. Null
 * at 0 marks no ability, and Max sits after every real kind.
 */
namespace Wizard.Battle.UI
{
    public enum SkillGainType
    {
        Null = 0,
        Drain = 1,
        Guard = 2,
        IgnoreGuard = 3,
        Killer = 4,
        NotBeAttacked = 5,
        Quick = 6,
        Rush = 7,
        Sneak = 8,
        AddDamage = 9,
        HealModifier = 10,
        ShieldAll = 11,
        ShieldSkill = 12,
        ShieldSpell = 13,
        ShieldAttack = 14,
        Untouchable = 15,
        AttackCount = 16,
        RemoveByDestroy = 17,
        Indestructible = 18,
        CantActivateFanfare = 19,
        ForceAttack = 20,
        ForceSkillTarget = 21,
        AttractSkillTarget = 22,
        Independent = 23,
        DamageMaxClipping = 24,
        LifeLowerLimit = 25,
        TurnStartFixedPP = 26,
        DecreaseTurnPP = 27,
        CantPlayUnit = 28,
        CantSummon = 29,
        RepeatFanfare = 30,
        RepeatLastWord = 31,
        DamageCut = 32,
        AttackByLife = 33,
        Reflection = 34,
        DontConsumeEp = 35,
        RobLastWords = 36,
        ShortageDeckWin = 37,
        NotDecreasePP = 38,
        /// <summary>
        /// One past NotDecreasePP (38), so it equals the number of values from Null through
        /// NotDecreasePP, which makes it usable as an upper bound.
        /// </summary>
        Max = 39,
    }
}
