/*
 * Mission guide config row parsed from a variable-length CSV row, with missing trailing columns
 * given defaults, and with name, desc and tips replaceable from a text dictionary. chara_id,
 * section_id and chapter_id are not read from the row; they have public setters for callers to
 * fill in.
 */
namespace Wizard
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Cute;

	public class ZenvalorMissionGuideData : ZenvalorCommonData
	{
		public int id { get; private set; }				//id
		public int missionId { get; private set; }		//MISSIONのID
		public string name { get; private set; }			//story名称
		public string desc { get; private set; }			//story内容
		public string icon { get; private set; }			//story內容圖片
		public MissionNormalType isNormal { get; private set; }		//是否手动完成ミッション游戏外异常终了情况的ミッション。

		//本地跳转
		public string tips { get; private set; }		//任务未达成时的提示
		public int JumpId { get; private set; }			//跳转ＩＤ
		public string url { get; private set; }			//URL = url

		public int chara_id { get; set; }		//chara_id
		public int section_id { get; set; }		//section_id
		public int chapter_id { get; set; }		//chapter_id

		public ZenvalorMissionGuideData(string[] columns)
		{
			int i = 0;
			// Columns 0 to 5 are id, missionId, name, desc, tips and icon in that order, which
			// differs from the property declaration order.
			int column_length = columns.Length;

			if (column_length >= 1) {
				id = int.Parse(columns[i++]);
			}
			else {
				id = 0;
			}

			if (column_length >= 2) {
				missionId = int.Parse(columns[i++]);
			}
			else {
				missionId = 0;
			}

			if (column_length >= 3) {
				name = columns[i++];
			}
			else {
				name = "";
			}

			if (column_length >= 4) {
				desc = columns[i++];
			}
			else {
				desc = "";
			}

			if (column_length >= 5) {
				tips = columns[i++];
			}
			else {
				tips = "";
			}

			if (column_length >= 6) {
				icon = columns[i++];
			}
			else {
				icon = "";
			}

			if (column_length >= 7) {
				// Only 0 maps to Normal; any other integer, such as 2, maps to Func.
				int type = int.Parse(columns[i++]);

				if (type == 0) {
					this.isNormal = MissionNormalType.Normal;
				}
				else {
					this.isNormal = MissionNormalType.Func;
				}
			}
			else {
				this.isNormal = MissionNormalType.Normal;
			}

			// This branch needs at least nine columns but reads the next column in sequence, index
			// 7, as the jump ID, and a blank value gives 0. With exactly nine columns, index 8 is
			// not read.
			if (column_length >= 9) {
				string sTempJumpId = columns[i++];

				if (string.IsNullOrEmpty(sTempJumpId) == false) {
					JumpId = int.Parse(sTempJumpId);
				}
				else {
					JumpId = 0;
				}
			}
			else {
				JumpId = 0;
			}

			// url is set only for rows of ten or more columns, taken from index 8; shorter rows
			// leave it null.
			if (column_length >= 10) {
				url = columns[i++];
			}
		}

		public override void InitText(System.Collections.Generic.IDictionary<string, string> txtDic)
		{
			if (txtDic == null) {
				return;
			}

			base.InitText(txtDic);

			if (txtDic.ContainsKey(name)) {
				name = txtDic[name];
			}

			if (txtDic.ContainsKey(desc)) {
				desc = txtDic[desc];
			}

			// icon and url are left as read.
			if (txtDic.ContainsKey(tips)) {
				tips = txtDic[tips];
			}
		}

		/// <summary>
		/// Normal is also the default whenever column 6 is absent.
		/// </summary>
		public enum MissionNormalType
		{
			Normal = 0,		//普通ミッション
			Func = 1,		//不正终了
		}
	}
}
