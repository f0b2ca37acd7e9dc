/*
 * Two-column row pairing a text with its replacement. Both are public fields, which
 * StartToLoadDict's field fallback can use as a key.
 */
namespace Wizard
{
	using Cute;
	using UnityEngine;

	/// <summary>
	/// 皮肤名称数据表
	/// </summary>
	public class ZenvalorSkinReplaceBanshu
	{
		public string before_replace = "";
		public string afer_replace = "";


		public ZenvalorSkinReplaceBanshu(string[] columns)
		{
			int index = 0;

			before_replace = columns[index++];
			afer_replace = columns[index++];
		}
	}
}
