/*
 * Parses the practice opponents reply into PracticeData entries and swaps them into the shared
 * practice list in a single assignment.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Gets the practice battle's opponents: each class's difficulties, kept in Data.PracticeDataMgr.</summary>
	public class PracticeInfoTask : BaseTask
	{
		public PracticeInfoTask()
		{
			type = ApiType.Type.PracticeInfo;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				var dataList = new List<PracticeData>();
				foreach (JsonData practice in ResponseData["data"]["practice_list"]) {
					dataList.Add(new PracticeData {
						ClassId = practice["class_id"].ToInt(),
						DegreeId = practice["degree_id"].ToInt(),
						Text = practice["text"].ToString(),
						IsMaintenance = practice["is_maintenance"].ToInt() == 1,
					});
				}
				// Replaced only on an OK result; any other result keeps the previous list.
				Data.PracticeDataMgr.DataList = dataList;
			}
			return result;
		}
	}
}
