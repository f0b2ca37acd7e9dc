using Cute;

namespace Wizard
{
	/// <summary>Asks the server for an opponent (a do_matching API of type) for the deck chosen.</summary>
	public class DoMatchingTask : BaseTask
	{
		public DoMatchingTask(ApiType.Type matchingType)
		{
			type = matchingType;
		}

		public void SetParameter(DeckData deck)
		{
			Params = new DoMatchingParam { deck_no = deck.GetDeckID() };
		}

		public class DoMatchingParam : BaseParam
		{
			public int deck_no;
		}
	}
}
