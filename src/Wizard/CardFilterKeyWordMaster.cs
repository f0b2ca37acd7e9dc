using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The card filter's keywords, grouped by category (system text ids), in display order.</summary>
	public class CardFilterKeyWordMaster
	{
		public List<string> CategoryList = new List<string>();

		private readonly Dictionary<string, List<string>> _categoryDic = new Dictionary<string, List<string>>();

		/// <summary>Adds a category's keywords (master keys) after the others.</summary>
		public void AddCategory(string category, List<string> keyList)
		{
			CategoryList.Add(category);
			_categoryDic[category] = keyList;
		}

		public List<string> GetCategory(string category)
		{
			return _categoryDic[category];
		}
	}
}
