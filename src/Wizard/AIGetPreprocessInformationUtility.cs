/*
 * Reads counts recorded while the current situation was preprocessed. It sums the earth rite count
 * or the necromance count over every record owned by the given card. With no situation, no
 * recorder or no records, each method returns 0.
 */
namespace Wizard
{
	public static class AIGetPreprocessInformationUtility
	{
		public static int GetEarthRiteCount( AIVirtualCard owner, AISituationInfo situation )
		{
			if ( situation == null ) return 0;

			if ( situation.PreprocessRecorder == null || !situation.PreprocessRecorder.HasRecord ) return 0;

			int count = 0;
			for ( int i = 0; i < situation.PreprocessRecorder.RecordList.Count; i++ )
			{
				AISinglePreprocessRecord record = situation.PreprocessRecorder.RecordList[i];
				// Several records may share one owner, and their counts add up; for example, 1 and
				// 2 give 3.
				if ( record.Owner.IsSameCard( owner ) ) count += record.EarthRiteCount;
			}
			return count;
		}

		public static int GetNecromanceCount( AIVirtualCard owner, AISituationInfo situation )
		{
			if ( situation == null ) return 0;

			if ( situation.PreprocessRecorder == null || !situation.PreprocessRecorder.HasRecord ) return 0;

			int count = 0;
			for ( int i = 0; i < situation.PreprocessRecorder.RecordList.Count; i++ )
			{
				AISinglePreprocessRecord record = situation.PreprocessRecorder.RecordList[i];
				if ( record.Owner.IsSameCard( owner ) ) count += record.NecromanceCount;
			}
			return count;
		}
	}
}
