/*
 * Pairs a deck list format, which can be changed later, with convention info that is fixed at
 * construction.
 */
namespace Wizard
{
    public class DeckListUIParam
	{
		public Format Format { get; set; }

		public ConventionInfo ConventionInfo { get; private set; }

		public DeckListUIParam(Format format, ConventionInfo conventionInfo)
		{
			Format = format;
			ConventionInfo = conventionInfo;
		}
	}
}
