namespace Wizard
{
	/// <summary>The deck list screen; the format it shows outlives it.</summary>
	public class DeckListUI : UIBase
	{
		public static Format NtFormat { get; private set; } = Format.Rotation;

		public static void ntSetFormat(Format format)
		{
			NtFormat = format;
		}
	}
}
