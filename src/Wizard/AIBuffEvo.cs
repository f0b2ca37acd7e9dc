/*
 * Evolves the tag owner in the simulation after the base Execute has run, unless the owner has
 * already evolved.
 */
namespace Wizard
{
    // ファミリー：進化
    public class AIBuffEvo : AIScriptArgumentExpressions
    {
        public AIBuffEvo(string text) : base(text)
        {
        }

        public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation = null)
        {
            base.Execute(tagOwner, field, playPtn, situation);

            // TRIGGER ⇒ シミュ上進化！
            if(!tagOwner.IsEvolution)
            {
                AIAutoEvolutionSimulationUtility.AutoEvolveSingle(tagOwner, field, situation);
            }
        }
    }
}
