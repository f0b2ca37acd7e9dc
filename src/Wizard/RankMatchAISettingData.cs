/*
 * Holds ranked-match AI settings, each parsed from four string columns in fixed order, and stores
 * them by enemy AI id. AddData ignores a row whose id is already present, so the first one wins,
 * and GetSettingData throws InvalidOperationException through First when the id is absent.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	public class RankMatchAISettingData
	{
		public int EnemyAiId { get; private set; }
		public int ClassId { get; private set; }
		public int DeckId { get; private set; }
		public int StyleId { get; private set; }
		
		public RankMatchAISettingData(string[] columns)
		{
			var index = 0;
			EnemyAiId = AIScriptParser.ParseInt(columns[index++]);
			ClassId = AIScriptParser.ParseInt(columns[index++]);
			DeckId = AIScriptParser.ParseInt(columns[index++]);
			StyleId = AIScriptParser.ParseInt(columns[index++]);
		}
	}

	public class RankMatchAISettingDataSet
	{
		List<RankMatchAISettingData> _dataTable;
		
		public RankMatchAISettingDataSet()
		{
			_dataTable = new List<RankMatchAISettingData>();
		}

		public void AddData(RankMatchAISettingData data)
		{
			if (_dataTable.Any(d => d.EnemyAiId == data.EnemyAiId) == false)
			{
				_dataTable.Add(data);
			}
		}

		public RankMatchAISettingData GetSettingData(int enemyAiId)
		{
			return _dataTable.First(d => d.EnemyAiId == enemyAiId);
		}
	}
}
