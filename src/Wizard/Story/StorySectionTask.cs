/*
 * Requests the sections of the selected story type and refills Data.StorySection.DataList with
 * them. SetParameter sets the recovery flag sent with the request.
 */
using Cute;
using LitJson;

namespace Wizard.Story
{
	/// <summary>Gets the story's sections into Data.StorySection.</summary>
	public class StorySectionTask : BaseTask
	{
		public StorySectionTask(SelectedStoryInfo storyInfo)
		{
			// Event and limited stories have their own endpoints; every other story type uses the
			// main story's.
			type = storyInfo.StoryType == StoryType.EventStory ? ApiType.Type.EventStorySection
				: storyInfo.StoryType == StoryType.LimitedStory ? ApiType.Type.LimitedStorySection : ApiType.Type.StorySection;
		}

		/// <summary>True when the sections are asked for to recover a story battle.</summary>
		public void SetParameter(bool isRecovery)
		{
			Params = new StorySectionParam { is_recovery = isRecovery };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData list = ResponseData["data"]["section_list"];
			// The list is cleared only after a successful result, so a failed request keeps the
			// old sections.
			Data.StorySection.DataList.Clear();
			for (int i = 0; i < list.Count; i++) {
				Data.StorySection.DataList.Add(new StorySectionData(list[i]));
			}
			return result;
		}

		public class StorySectionParam : BaseParam
		{
			public bool is_recovery;
		}
	}
}
