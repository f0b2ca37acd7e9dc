/*
 * An enum with no named members; a variable of it defaults to zero.
 */
namespace Wizard
{
	public enum PlaySimulationType
	{
	}
}
