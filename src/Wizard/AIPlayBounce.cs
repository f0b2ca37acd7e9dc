/*
 * Bounce effect arguments: filters and select type come from the base class, and the select type
 * is limited to all, random or targeted selection.
 */
namespace Wizard
{
    public class AIPlayBounce : AIFiltersAndSelectTypeArgument
    {
        public AIPlayBounce(string text) : base(text)
        {
        }

        protected override void CreateLegalSelectTypes()
        {
            LegalSelectTypes = new AIScriptTokenArgType[]{
                AIScriptTokenArgType.ALL_SELECT,
                AIScriptTokenArgType.RANDOM_SELECT,
                AIScriptTokenArgType.TARGET_SELECT
            };
        }
    }
}
