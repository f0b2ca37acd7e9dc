namespace Wizard
{
	/// <summary>A fusion: the actor and the hand cards selected to be fused into it.</summary>
	public class AIFusionSituationInfo : AISituationInfo
	{
		public AIFusionSituationInfo( AIVirtualCard actor, AISelectedTargetInfoSet targets ) : base( actor, AIOperationType.PLAY, targets )
		{
		}
	}
}
