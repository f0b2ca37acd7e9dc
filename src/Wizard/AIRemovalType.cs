/*
 * Names the ways the AI can remove a card, with None first as zero.
 */
namespace Wizard
{
	public enum AIRemovalType
    {
		None,
        Damage,
        Destroy,
        Banish,
        Bounce,
        Metamorphose,
    }
}
