/*
 * Two modes for showing a hand card's cost, numbered 0 and 1.
 */
namespace Wizard.Battle.View
{
    public enum HandCostViewType
    {
        Simple = 0,
        FixedUse = 1,
    }
}
