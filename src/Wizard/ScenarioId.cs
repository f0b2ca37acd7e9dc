namespace Wizard
{
	/// <summary>
	/// Builds the id that names a scenario's files: section, class (0 for none), chapter, sub-chapter
	/// (left out for none or the whole chapter) and part (1 first half, 2 second half), joined by "_".
	/// </summary>
	public static class ScenarioId
	{
		public static string GetScenarioId(int sectionId, int? classId, int chapterId, int? subChapterId, ScenarioPart part)
		{
			var id = $"{sectionId}_{classId ?? 0}_{chapterId}";
			if (subChapterId.HasValue && subChapterId != StoryChapterData.SUB_CHAPTER_ALL)
			{
				id += $"_{subChapterId}";
			}
			return id + $"_{(int)part}";
		}
	}
}
