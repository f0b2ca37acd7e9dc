/*
 * Maps a deck format to its behaviour: Create ignores the convention deck list and, like
 * GetDefaultBehaviour, returns a new FormatBehavior on each call, whose values come from the
 * format alone.
 */
namespace Wizard
{
	/// <summary>Gives the behaviour of a deck format: Crossover decks have a sub class and their own deck code type.</summary>
	public static class FormatBehaviorManager
	{
		public static IFormatBehavior Create(Format format, ConventionDeckList conventionDeckList)
		{
			return GetDefaultBehaviour(format);
		}

		public static IFormatBehavior GetDefaultBehaviour(Format format)
		{
			return new FormatBehavior(format);
		}

		private class FormatBehavior : IFormatBehavior
		{
			public FormatBehavior(Format format)
			{
				UseSubClass = format == Format.Crossover;
				// Built from the enum name in lower case, so Format.Crossover gives
				// icon_format_s_crossover.
				SmallIconSpriteName = "icon_format_s_" + format.ToString().ToLower();
			}

			public string SmallIconSpriteName { get; private set; }

			public CardMaster.CardMasterId CardMasterId { get { return CardMaster.CardMasterId.Default; } }

			/// <summary>
			/// Follows UseSubClass, so only Crossover sends the Crossover deck code type and every
			/// other format sends NORMAL.
			/// </summary>
			public GenerateDeckCodeTask.SubmitDeckType DeckCodeType { get { return UseSubClass ? GenerateDeckCodeTask.SubmitDeckType.Crossover : GenerateDeckCodeTask.SubmitDeckType.NORMAL; } }

			public bool UseSubClass { get; private set; }
		}
	}
}
