/*
 * Frame highlight kinds for hand cards, implicitly numbered 0 to 4.
 */
namespace Wizard.Battle.View
{
	public enum HandCardFrameEffectType
	{
		NONE,
		YELLOW,
		LIGHT_BLUE,
		SELECTABLE,

		MAX,

		/// <summary>
		/// An explicit -1 sits outside the 0 to MAX range and does not shift the implicit numbering
		/// above it.
		/// </summary>
		NULL = -1,
	};
}
