namespace Wizard
{
	/// <summary>Threat of a change of a leader's life: life taken from the opponent's leader is good for the owner.</summary>
	public static class AILeaderLifeEvaluationUtility
	{
		public static float Evaluate( int newLife, int nowLife, bool isLeaderAlly, bool isOwnerAlly )
		{
			float change = nowLife - newLife;
			return isLeaderAlly == isOwnerAlly ? -change : change;
		}
	}
}
