namespace Wizard
{
	/// <summary>An action whose targets are chosen: the acting card and the hand card it came from.</summary>
	public class AIVirtualTargetSelectAction : AIVirtualActionInfo
	{
		public AIVirtualTargetSelectAction( AIVirtualCard actor, AIVirtualCard originalCard, AIOperationType type, AISelectedTargetInfoSet targetSet = null, AIVirtualActionInfo premise = null )
			: base( actor, type, targetSet, premise )
		{
			OriginalCard = originalCard;
		}
	}
}
