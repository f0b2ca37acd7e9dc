using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The room rule campaigns running and the battle win campaign.</summary>
	public class MyPageNotificationsDetail
	{
		/// <summary>The room formats in campaign, and when each campaign ends (as shown).</summary>
		public class RoomRuleCampaign
		{
			public List<Format> NormalRuleFormatList = new List<Format>();

			public Dictionary<Format, string> NormalRuleFormatEndTime = new Dictionary<Format, string>();

			public List<TwoPickFormat> TwoPickRuleFormatList = new List<TwoPickFormat>();

			public Dictionary<TwoPickFormat, string> TwoPickRuleFormatEndTime = new Dictionary<TwoPickFormat, string>();
		}

		/// <summary>The campaign that rewards battle wins.</summary>
		public class BattleWinCampaign
		{
			public bool IsInSessionCampaign;

			/// <summary>Wins counted so far.</summary>
			public int WinCount;

			/// <summary>The rewards of the wins, in order.</summary>
			public List<CampaignRewardInfo> RewardList = new List<CampaignRewardInfo>();
		}

		public RoomRuleCampaign RoomRule = new RoomRuleCampaign();

		public BattleWinCampaign CampaignBattleWin = new BattleWinCampaign();

		/// <summary>True while a tournament waits for the player's entry.</summary>
		public bool IsCompetitionBadge;

		/// <summary>The quest open now, if any; the story card's ribbon and badge; the practice puzzle badge.</summary>
		public QuestOpenInfo QuestOpenInfo = new QuestOpenInfo();

		public StoryNotificationInfo StoryNotification = new StoryNotificationInfo();

		public bool IsPracticePuzzleBadgeEnable;

		public class StoryNotificationInfo
		{
			public bool IsDisplayRibbon;
			public bool IsDisplayBadge;
		}
	}
}
