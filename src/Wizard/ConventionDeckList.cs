using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The decks entered for a convention; the classes they use may not be used again.</summary>
	public class ConventionDeckList
	{
		private readonly List<int> _classIdList = new List<int>();

		public ConventionDeckList(List<int> classIdList)
		{
			_classIdList.AddRange(classIdList);
		}

		/// <summary>Class ids already used by the entered decks.</summary>
		public List<int> GetConventionDeckClassList()
		{
			return _classIdList;
		}
	}
}
