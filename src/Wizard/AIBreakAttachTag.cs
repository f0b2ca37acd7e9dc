namespace Wizard
{
	/// <summary>An attach tag given when the owner breaks; written as a play attach tag.</summary>
	public class AIBreakAttachTag : AIPlayAttachTag
	{
		private const int SELECT_COUNT_OFFSET = 2;

		public AIBreakAttachTag( string text ) : base( text ) { }

		/// <summary>A break has no acting card to evaluate against: the select count is read as written.</summary>
		public AIAttachTagReceiverInformation CreateReceiverInformation()
		{
			return new AIAttachTagReceiverInformation( TargetFilters, TriggerFilters, Tag, RemoveTiming, SelectType, (int)EvalArg( Count - SELECT_COUNT_OFFSET, null, null, null ) );
		}
	}
}
