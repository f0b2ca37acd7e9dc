// Stands in for the battle AI's skill-choice part (EnemyAI_Skill): the index from which the
// cards offered by a choice skill are numbered, above every card of the battle.
namespace Wizard
{
    public static class EnemyAI_Skill
    {
        public const int CHOICE_CARD_INDEX_THRESHOLD = 10000;
    }
}
