/*
 * Two-column config row holding an integer id and a display name. It keeps the base InitText, so
 * the name is never substituted.
 */
namespace Wizard
{
	using UnityEngine;
	using Cute;

	/// <summary>
	/// サンプル画面確認用コンフィグ情報
	/// </summary>
	public class ZenvalorSimpleEffect : ZenvalorCommonData
	{
		public int id { get; private set; }				//id
		public string name { get; private set; }			//表示名

		public ZenvalorSimpleEffect(string[] columns)
		{
			int i = 0;
			id = int.Parse(columns[i++]);
			name = columns[i++];
		}
	}
}
