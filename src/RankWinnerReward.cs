/// <summary>Reward given to the winner of a rank match.</summary>
public class RankWinnerReward
{
}
