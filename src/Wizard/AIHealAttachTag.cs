namespace Wizard
{
	/// <summary>Argument of a HealAttachTag tag: an attach tag given when a card is healed.</summary>
	public class AIHealAttachTag : AIPlayAttachTag
	{
		public AIHealAttachTag( string text ) : base( text ) { }
	}
}
