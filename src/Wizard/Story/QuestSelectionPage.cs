namespace Wizard.Story
{
	/// <summary>
	/// クエスト選択画面: the quest (the event story) opened from the home screen's quest card, its
	/// sections listed as the story's section page lists them; the event story's screens go back here.
	/// </summary>
	public class QuestSelectionPage : StorySelectPage
	{
		/// <summary>The top bar shows the quest's name.</summary>
		public override void onFirstStart()
		{
			base.onFirstStart();
			GetComponentInChildren<TopBar>().SetTitleLabel(Data.MyPageNotifications.data.QuestOpenInfo.QuestPanelBandText);
		}

		protected override void onOpen()
		{
			Data.SelectedStoryInfo = new SelectedStoryInfo(StoryType.EventStory);
			base.onOpen();
		}
	}
}
