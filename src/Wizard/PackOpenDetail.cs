using System.Collections.Generic;
using Shop;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard
{
	/// <summary>What a pack opening gave: the cards drawn, the pack rewards, the missions it achieved.</summary>
	public class PackOpenDetail
	{
		public List<CardPack> pack_list = new List<CardPack>();
		public List<Reward> reward_list = new List<Reward>();
		public AchievedInfo AchievedInfo = new AchievedInfo();
		public List<NotificatonAnimation.Param> NotificatonAnimationParams = new List<NotificatonAnimation.Param>();
	}

	/// <summary>Mission rewards an action achieved and the campaign lottery it entered.</summary>
	public class AchievedInfo
	{
		public List<Reward> _rewards = new List<Reward>();
		public CpLotteryData _lotteryData;
	}
}
