/*
 * Holds one SystemText instance, created with Data and never replaced.
 */
namespace Wizard
{
	public static partial class Data
	{
		public static SystemText SystemText { get; } = new SystemText();
	}
}
