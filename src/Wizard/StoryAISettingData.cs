/*
 * Holds story-mode AI settings parsed from six string columns, the last read as a number and true
 * only when greater than zero, so 0 or -1 gives false. Rows are stored by enemy AI id; any row
 * after the first with the same id is ignored, and GetSettingData throws through First when the id
 * is missing.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	public class StoryAISettingData
	{
		public int EnemyAiId { get; private set; }
		public int DeckId { get; private set; }
		public int StyleId { get; private set; }
		public int EmoteId { get; private set; }
		public int LogicLevel { get; private set; }
		public bool UseInnerEmote { get; private set; }
		
		public StoryAISettingData(string[] columns)
		{
			var index = 0;
			EnemyAiId = AIScriptParser.ParseInt(columns[index++]);
			DeckId = AIScriptParser.ParseInt(columns[index++]);
			StyleId = AIScriptParser.ParseInt(columns[index++]);
			EmoteId = AIScriptParser.ParseInt(columns[index++]);
			LogicLevel = AIScriptParser.ParseInt(columns[index++]);
			UseInnerEmote = AIScriptParser.ParseInt(columns[index++]) > 0;
		}
	}

	public class StoryAISettingDataSet
	{
		List<StoryAISettingData> _dataTable;
		
		public StoryAISettingDataSet()
		{
			_dataTable = new List<StoryAISettingData>();
		}

		public void AddData(StoryAISettingData data)
		{
			if (_dataTable.Any(d => d.EnemyAiId == data.EnemyAiId) == false)
			{
				_dataTable.Add(data);
			}
		}

		public StoryAISettingData GetSettingData(int enemyAiId)
		{
			return _dataTable.First(d => d.EnemyAiId == enemyAiId);
		}

		public List<StoryAISettingData> GetSettingDataTable()
		{
			// Hands out the internal list itself, not a copy.
			return _dataTable;
		}
	}
}
