/*
 * Parses one CSV row. Column 0 is the ID, column 1 is a '#'-separated list of integer content IDs,
 * and every further column becomes a condition string.
 */
namespace Wizard
{
	using System;
	using System.Collections.Generic;

	public class NtBattleFailConditionMaster
	{
		public int id;
		public List<int> contentIds;
		public List<string> conditions;
		public String content = "";

		public NtBattleFailConditionMaster(string[] columns)
		{
			int index = 0;
			id = int.Parse(columns[index++]);
			content = columns[index++];
			conditions = new List<string>();
			contentIds = new List<int>();
			// Example: "3#7" yields contentIds [3, 7]. Each piece must be an integer, so an empty
			// column 1 makes int.Parse throw.
			var strings = content.Split(new []{'#'});
			for (var i = 0; i < strings.Length; i++)
			{
				contentIds.Add(int.Parse(strings[i]));
			}
			
			// Starts at index 2, so a two-column row gives an empty conditions list.
			for (var i = index; i < columns.Length; i++)
			{
				conditions.Add(columns[i]);
			}
		}
	}
}
