namespace Wizard
{
	/// <summary>A tag one card attached to another, and when it comes off (WHEN_TURNEND, WHEN_LEAVE of the giver, or never).</summary>
	public class AIAttachedTagInformation
	{
		public AIPlayTag Tag { get; set; }
		public AIScriptTokenArgType RemoveTiming { get; private set; }
		public AIVirtualCard Owner { get; private set; }
		public AIVirtualCard Receiver { get; private set; }

		public AIAttachedTagInformation( AIPlayTag tag, AIScriptTokenArgType removeTiming, AIVirtualCard owner, AIVirtualCard receiver )
		{
			Tag = tag;
			RemoveTiming = removeTiming;
			Owner = owner;
			Receiver = receiver;
		}
	}
}
