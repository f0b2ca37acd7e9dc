namespace Wizard
{
	/// <summary>A tag removed from a card (side and card index), to remove again from the card on later fields.</summary>
	public class AIRemovedTagInformation
	{
		public bool IsAlly { get; private set; }
		public int CardIndex { get; private set; }
		public AIPlayTag Tag { get; private set; }

		public AIRemovedTagInformation( AIVirtualCard owner, AIPlayTag tag )
		{
			IsAlly = owner.IsAlly;
			CardIndex = owner.CardIndex;
			Tag = tag;
		}
	}
}
