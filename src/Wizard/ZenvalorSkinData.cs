/*
 * Skin row with skin_id, cv_name, motion_type and line_text read from four fixed columns in that
 * order; unlike the other Zenvalor rows it does not derive from ZenvalorCommonData.
 */
namespace Wizard
{
	using Cute;
	using UnityEngine;

	/// <summary>
	/// 皮肤数据表
	/// </summary>
	public class ZenvalorSkinData
	{

		/// <summary>
		/// Column cursor kept as a field; it starts at 0 for each new instance and only the
		/// constructor advances it.
		/// </summary>
		private int index = 0;
		public int skin_id{ get; private set;}
		public string cv_name{ get; private set;}
		public string motion_type{ get; private set;}
		public string line_text{ get; private set;}

		public ZenvalorSkinData(string[] columns)
		{
			skin_id = int.Parse(columns[index++]);
			cv_name = columns[index++];
			motion_type = columns[index++];
			line_text = columns[index++];
		}
	}
}
