namespace Wizard
{
	/// <summary>
	/// ストーリーの章データ.
	/// </summary>
	public class StoryChapterData
	{
		/// <summary>The sub-chapter id meaning the whole chapter ("read all"); real sub-chapters count from 1.</summary>
		public const int SUB_CHAPTER_ALL = 0;
	}
}
