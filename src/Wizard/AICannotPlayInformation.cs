namespace Wizard
{
	/// <summary>A ban on playing cards that a card in play puts on the field (ChangeInplayCannotPlay), carried from one field to the next.</summary>
	public class AICannotPlayInformation
	{
	}
}
