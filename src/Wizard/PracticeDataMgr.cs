/*
 * Keeps every class's practice difficulties in one flat list and picks out a single class's
 * entries.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The practice difficulties of every class.</summary>
	public class PracticeDataMgr
	{
		public List<PracticeData> DataList = new List<PracticeData>();

		public List<PracticeData> GetClassDataList(int classId)
		{
			return DataList.FindAll(x => x.ClassId == classId);
		}
	}
}
