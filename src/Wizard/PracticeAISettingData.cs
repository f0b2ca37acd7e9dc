/*
 * Holds practice-mode AI settings parsed from rows of string columns and keeps them in a table
 * keyed by class and difficulty. The row constructor reads seven columns in fixed order through
 * AIScriptParser.ParseInt, so a row with fewer columns throws. AddData keeps only the first row
 * for each class-and-difficulty pair and ignores later ones, while GetSettingData uses First,
 * which throws InvalidOperationException when no row matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Wizard
{
	public class PracticeAISettingData
	{
		public int ClassId { get; private set; }
		public int Difficulty { get; private set; }
		public int DeckId { get; private set; }
		public int StyleId { get; private set; }
		public int EmoteId { get; private set; }
		public int LogicLevel { get; private set; }
		public int MaxLife { get; private set; }
		
		public PracticeAISettingData(string[] columns)
		{
			var index = 0;
			ClassId = AIScriptParser.ParseInt(columns[index++]);
			Difficulty = AIScriptParser.ParseInt(columns[index++]);
			DeckId = AIScriptParser.ParseInt(columns[index++]);
			StyleId = AIScriptParser.ParseInt(columns[index++]);
			EmoteId = AIScriptParser.ParseInt(columns[index++]);
			LogicLevel = AIScriptParser.ParseInt(columns[index++]);
			MaxLife = AIScriptParser.ParseInt(columns[index++]);
		}
	}

	public class PracticeAISettingDataSet
	{
		List<PracticeAISettingData> _dataTable;
		
		public PracticeAISettingDataSet()
		{
			_dataTable = new List<PracticeAISettingData>();
		}

		public void AddData(PracticeAISettingData data)
		{
			if (_dataTable.Any(d => d.ClassId == data.ClassId && d.Difficulty == data.Difficulty) == false)
			{
				_dataTable.Add(data);
			}
		}

		public PracticeAISettingData GetSettingData(int classId, int difficulty)
		{
			return _dataTable.First(d => d.ClassId == classId && d.Difficulty == difficulty);
		}

		public List<PracticeAISettingData> GetSettingDataTable()
		{
			// Returns the live list, so changes made by the caller affect the set.
			return _dataTable;
		}
	}
}
