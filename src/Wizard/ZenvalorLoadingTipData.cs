/*
 * Loading-tip config row whose constructor accepts short rows, filling each missing column with 0
 * or an empty string; its title and desc can later be replaced from a text dictionary.
 */
namespace Wizard
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Cute;

	/// <summary>
	/// ローディングtipsの表示のコンテンツ管理クラス
	/// </summary>
	public class ZenvalorLoadingTipData : ZenvalorCommonData
	{
		/// <summary>ID </summary>
		public int id { get; private set; }

		/// <summary> タイトル </summary>
		public string title { get; private set; }

		/// <summary> 表示ストリングID </summary>
		public string desc { get; private set; }

		/// <summary> 表示画像のパス </summary>
		public string image { get; private set; }

		public ZenvalorLoadingTipData(string[] columns)
		{
			// Example: the row {"5","tip_title"} gives id 5 and title "tip_title", with desc and
			// image empty. Only id has to parse as an integer.
			int i = 0;
			int column_length = columns.Length;

			if (column_length >= 1) {
				id = int.Parse(columns[i++]);
			}
			else {
				id = 0;
			}

			if (column_length >= 2) {
				title = columns[i++];
			}
			else {
				title = "";
			}

			if (column_length >= 3) {
				desc = columns[i++];
			}
			else {
				desc = "";
			}

			if (column_length >= 4) {
				image = columns[i++];

			}
			else {
				image = "";
			}
		}

		/// <summary>
		/// 初期化を行う
		/// </summary>
		public override void InitText(IDictionary<string, string> txtDic)
		{
			if (txtDic == null) {
				
				return;
			}

			base.InitText(txtDic);

			// Each field is looked up by its own current value, and a field with no matching key
			// keeps its raw text.
			if (txtDic.ContainsKey(title)) {
				title = txtDic[title];
			}

			if (txtDic.ContainsKey(desc)) {
				desc = txtDic[desc];
			}
		}
	}
}
