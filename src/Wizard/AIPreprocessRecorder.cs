using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The preprocess records (earth rite, necromance, burial rite counts) of one situation.</summary>
	public class AIPreprocessRecorder
	{
		public List<AISinglePreprocessRecord> RecordList { get; private set; }

		public bool HasRecord { get { return RecordList != null && RecordList.Count > 0; } }

		public void AddRecord( AISinglePreprocessRecord record )
		{
			RecordList = AIParamQuery.AddElementToList( record, RecordList );
		}
	}
}
