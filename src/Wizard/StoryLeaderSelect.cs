using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The leaders the story lets the player choose.</summary>
	public class StoryLeaderSelect
	{
		public List<StoryLeaderSelectData> DataList = new List<StoryLeaderSelectData>();
	}
}
