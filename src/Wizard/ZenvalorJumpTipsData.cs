/*
 * Config row for a tips dialog with a jump target, parsed from fourteen fixed columns. After
 * ZenvalorLoadCsvData constructs it, InitText swaps text-key fields for dictionary values.
 * isCanShow then gates display on a start and end time window, compared against
 * PlayerStaticData.UserTime.
 */
namespace Wizard
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Cute;

	/// <summary>
	/// Tipsダイアログコンフィグ情報
	/// </summary>
	public class ZenvalorJumpTipsData : ZenvalorCommonData
	{
		/// <summary> ID </summary>
		public int id { get; private set; }
		/// <summary>タイトル </summary>
		public string title { get; private set; }
		/// <summary>名称 </summary>
		public string name { get; private set; }
		/// <summary>アイコン </summary>
		public string icon { get; private set; }
		/// <summary>画像表示文字列 </summary>
		public string desc { get; private set; }
		/// <summary>画影表示パス </summary>
		public string outputPath { get; private set; }
		/// <summary>移転ボタン名前　（空の場合は、名前の表示になる） </summary>
		public string button_name { get; private set; }
		/// <summary>移転先ジャンプマスターID </summary>
		public int jump_id { get; private set; }
		/// <summary>移転先URL　（空の場合はURL移転を行わないの判断になる） </summary>
		public string url { get; private set; }
		/// <summary>移転先対応タイプ（空の場合はジャンプタイプの判断を行わないの判断になる）AppJumpType
		public int detail_type { get; private set; }
		/// <summary>移転先対応ID（空の場合は移転対応IDで判断を行わないの判断になる）：カードのID/フレンドのプレイヤーID
		public int detail_id { get; private set; }
		/// <summary>表示開始日時 </summary>
		public string start_time { get; private set; }
		/// <summary>表示終了日時（指定なしの場合は、ずっとの判断になる） </summary>
		public string end_time { get; private set; }
		/// <summary>ジャンプ情報</summary>
		public string after_info { get; private set; }

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="columns"></param>
		public ZenvalorJumpTipsData(string[] columns)
		{
			// id and jump_id must be integers, while detail_type and detail_id may be blank and
			// then read as 0. The two time columns are trimmed, so whitespace-only values become
			// empty and count as unset in isCanShow.
			int i = 0;
			id = int.Parse(columns[i++]);
			title = columns[i++];
			name = columns[i++];
			icon = columns[i++];
			desc = columns[i++];
			outputPath = columns[i++];
			button_name = columns[i++];
			jump_id = int.Parse(columns[i++]);
			url = columns[i++];
			detail_type = ParseOptionalInt(columns[i++]);
			detail_id = ParseOptionalInt(columns[i++]);
			start_time = columns[i++].Trim();
			end_time = columns[i++].Trim();
			after_info = columns[i++];
		}

		/// <summary>
		/// 空欄の場合は0として数値を取得する
		/// </summary>
		private static int ParseOptionalInt(string column)
		{
			// IsNullOrWhiteSpace treats a cell holding only spaces as blank, so such a cell gives
			// 0 instead of a parse error.
			return string.IsNullOrWhiteSpace(column) ? 0 : int.Parse(column);
		}

		/// <summary>
		/// 初期化を行う
		/// </summary>
		public override void InitText(IDictionary<string, string> txtDic)
		{
			// icon and url are never replaced, and each other text field is swapped only if its
			// own value is a key in the dictionary.
			if (txtDic == null)
			{
				return;
			}

			if (txtDic.ContainsKey(title))
			{
				title = txtDic[title];
			}

			if (txtDic.ContainsKey(name))
			{
				name = txtDic[name];
			}

			if (txtDic.ContainsKey(desc))
			{
				desc = txtDic[desc];
			}

			if (txtDic.ContainsKey(outputPath))
			{
				outputPath = txtDic[outputPath];
			}

			if (txtDic.ContainsKey(button_name))
			{
				button_name = txtDic[button_name];
			}

			if (txtDic.ContainsKey(after_info))
			{
				after_info = txtDic[after_info];
			}
		}

		/// <summary>
		/// ユーザーに表示するかの表示
		/// </summary>
		/// <returns></returns>
		public bool isCanShow()
		{
			bool bRet = false;

			// An empty time leaves that side of the window open: no start means DateTime.MinValue
			// and no end means DateTime.MaxValue.
			var st = (string.IsNullOrEmpty(start_time) == true ? DateTime.MinValue : DateTime.Parse(start_time));
			var et = (string.IsNullOrEmpty(end_time) == true ? DateTime.MaxValue : DateTime.Parse(end_time));

			// Both bounds are inclusive, so a now exactly equal to start_time or end_time still
			// shows; with both times empty the tip always shows.
			if (DateTime.Compare(st, PlayerStaticData.UserTime.GetNowTime()) <= 0 && DateTime.Compare(PlayerStaticData.UserTime.GetNowTime(), et) <= 0) {
				bRet = true;
			}

			return bRet;
		}
	}
}
