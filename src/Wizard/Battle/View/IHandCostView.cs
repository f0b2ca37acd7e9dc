namespace Wizard.Battle.View
{
    public interface IHandCostView
    {
        void OnEnter();
        void OnExit();
        /// <summary>
        /// Takes the normal cost, the fixed-use cost, and flags for cards generated in hand,
        /// playing an effect, and showing only the fixed-use cost.
        /// </summary>
        void UpdateCost(int cost, int fixedUseCost, bool isGenerateInHand, bool playEffect, bool isOnlyFixedUseCost);
        void UpdateCostWithoutFixedUse(int cost);
        void InitAnim();
    }
}
