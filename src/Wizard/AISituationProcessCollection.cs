using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Processes a situation's preprocesses registered; combining puts them ahead of the situation's queue.</summary>
	public class AISituationProcessCollection
	{
		private readonly AISituationInfo _situation;

		public List<AISituationInfo.ProcessInfo> PreprocessList { get; private set; }

		public AISituationProcessCollection( AISituationInfo situation )
		{
			_situation = situation;
			PreprocessList = new List<AISituationInfo.ProcessInfo>();
		}

		public void CombinePreprocessToProcessQueue()
		{
			_situation.InsertProcessesFirst( PreprocessList );
			PreprocessList.Clear();
		}
	}
}
