namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The format of the decks the player works with now.</summary>
		public static Format CurrentFormat { get; set; } = Format.Rotation;
	}
}
