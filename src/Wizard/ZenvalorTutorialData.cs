/*
 * Tutorial step config row holding positions for several screen layouts, hand and highlight
 * settings, timings and a text key. The constructor reads 31 columns in a fixed order that differs
 * from the property declaration order. Optional numbers go through the SafeConvert helpers, which
 * map blank cells to 0 or None. Copy builds an independent object from another row,
 * GetVec3ByString parses vector text, and InitText swaps desc for dictionary text.
 */
namespace Wizard
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Cute;
	using Tutorial;

	public class ZenvalorTutorialData : ZenvalorCommonData
	{
		/// <summary>ID </summary>
		public int id { get; set; }

		public int page_type_id { get; set; }

		/// <summary> 表示ストリングID </summary>
		public string desc { get; set; }

		/// <summary>
		/// 执行延迟事件
		/// </summary>
		public float delay_time { get; set; }

		/// <summary>
		/// 播放gap延迟
		/// </summary>
		public float gap_time { get; set; }

		///x方向坐标
		public float posX { get; set; }

		///y方向坐标
		public float posY { get; set; }

		///43x方向坐标
		public float pos43X { get; set; }

		///43y方向坐标
		public float pos43Y { get; set; }

		///由于新增添iphoneX16：9特别添加
		public float iPhoneXX { get; set; }
		public float iPhoneXY { get; set; }

		///16：10界面
		public float pos85X { get; set; }
		public float pos85Y { get; set; }

		/// <summary>
		/// 1:直接暴露：直接暴露指定组件；3:查找暴露：会查找指定组件交易有没有可以存在的一个
		/// </summary>
		public int emerce_type { get; set; }

		/// <summary>
		/// 组件名字
		/// </summary>
		public string component_path { get; set; }

		/// <summary>
		/// 展示的UI类型
		/// </summary>
		public NtTutorialUIType mUIType { get; set; }

		/// <summary>
		/// 大手类型 0：不显示；1：放右下角；3：放右上角；4放左上角
		/// </summary>
		public NtBigHandType mBigHandType { get; set; }

		///设置大手的X坐标
		public float BigHandPosX { get; set; }

		///设置大手的Y坐标
		public float BigHandPosY { get; set; }

		/// <summary>
		/// 小手指向的类型（0：不显示；1：四方向的箭头；2：圆形的按钮）
		/// </summary>
		public NtSmallHandType mSmallHandType { get; set; }

		///设置小手的X坐标
		public float SmallHandPosX { get; set; }

		///设置小手的Y坐标
		public float SmallHandPosY { get; set; }

		///x方向高亮尺寸
		public int HighLightWidth { get; set; }

		///y方向高亮尺寸
		public int HighLightHeight { get; set; }

		///这个指引是否是最后一个指引
		public int  IsFinished { get; set; }

		/// <summary>
		/// 是否是强遮罩 0：不是；1：是
		/// </summary>
		public int IsCoverMask { get; set; }

		///本教程的章id
		public int chapter_id { get; set; }

		///本教程章里面的教程
		public int turn_id { get; set; }

		///x方向上的摄像头旋转角度
		public float RotationX { get; set; }

		///y方向上的摄像头旋转角度
		public float RotationY { get; set; }

		///是否是战斗类型指引 1 是  0 不是
		public int IsSpell {get;set;}

		/// <summary>
		/// Column order: 0 id, 1 page_type_id, 2 emerce_type, 3 and 4 posX/posY, 5 component_path,
		/// 6 delay_time, 7 desc, 8 UI type, 9 to 11 small hand type and position, 12 to 14 big hand
		/// type and position, 15 and 16 highlight size, 17 IsFinished, 18 IsCoverMask, 19
		/// chapter_id, 20 turn_id, 21 gap_time, 22 and 23 rotation, 24 IsSpell, then 25 to 30
		/// pos43X/Y, iPhoneXX/XY and pos85X/Y.
		/// </summary>
		public ZenvalorTutorialData(string[] columns)
		{
			// A row shorter than 31 columns throws. id, emerce_type and the position pairs posX/Y,
			// pos43X/Y, iPhoneXX/XY and pos85X/Y use plain Parse and throw on a blank cell. Every
			// other numeric column may be blank and then reads as 0 or None.
			int i = 0;
			id = int.Parse(columns[i++]);
			page_type_id = SafeConvertInt(columns[i++]);
			emerce_type = int.Parse(columns[i++]);
			posX = float.Parse(columns[i++]);
			posY = float.Parse(columns[i++]);
			component_path = columns[i++];

			string delayTime = columns[i++];
			if (!string.IsNullOrEmpty(delayTime))
			{
				delay_time = float.Parse(delayTime);
			}
			else
			{
				delay_time = 0;
			}
			desc = columns[i++];

			// The enum casts do not validate, so a number with no named member is stored as is.
			mUIType = SafeConverUIType(columns[i++]);
			mSmallHandType = SafeConverSmallType(columns[i++]);
			SmallHandPosX = SafeConvert(columns[i++]);
			SmallHandPosY = SafeConvert(columns[i++]);
			mBigHandType = SafeConverBigType(columns[i++]);
			BigHandPosX = SafeConvert(columns[i++]);
			BigHandPosY = SafeConvert(columns[i++]);
			HighLightWidth = SafeConvertInt(columns[i++]);
			HighLightHeight = SafeConvertInt(columns[i++]);
			IsFinished = SafeConvertInt(columns[i++]);
			IsCoverMask = SafeConvertInt(columns[i++]);
			chapter_id=SafeConvertInt(columns[i++]);
			turn_id=SafeConvertInt(columns[i++]);
			gap_time=SafeConvert(columns[i++]);
			RotationX=SafeConvert(columns[i++]);
			RotationY=SafeConvert(columns[i++]);
			IsSpell = SafeConvertInt(columns[i++]);

			pos43X = float.Parse(columns[i++]);
			pos43Y = float.Parse(columns[i++]);

			iPhoneXX = float.Parse(columns[i++]);
			iPhoneXY = float.Parse(columns[i++]);

			///16：10界面
			pos85X = float.Parse(columns[i++]);
			pos85Y = float.Parse(columns[i++]);
		}

		/// <summary>
		/// Returns true only for the value 1; 0 and any other number give false.
		/// </summary>
		public bool IsThisSpell()
		{
			return IsSpell == 1;
		}

		/// <summary>
		/// Private, so outside this class rows come only from the string[] constructor; Copy uses
		/// this constructor to start from defaults.
		/// </summary>
		private ZenvalorTutorialData()
		{
		}

		/// <summary>
		/// Ignores the instance it is called on and returns a new object with all 31 properties
		/// taken from data. A null data throws at the first read.
		/// </summary>
		public ZenvalorTutorialData Copy(ZenvalorTutorialData data)
		{
			ZenvalorTutorialData newData = new ZenvalorTutorialData();
			newData.id = data.id;
			newData.page_type_id = data.page_type_id;
			newData.emerce_type = data.emerce_type;
			newData.posX = data.posX;
			newData.posY = data.posY;
			newData.component_path = data.component_path;
			newData.delay_time = data.delay_time;
			newData.desc = data.desc;

			newData.mUIType = data.mUIType;
			newData.mSmallHandType = data.mSmallHandType;
			newData.SmallHandPosX = data.SmallHandPosX;
			newData.SmallHandPosY = data.SmallHandPosY;
			newData.mBigHandType = data.mBigHandType;
			newData.BigHandPosX = data.BigHandPosX;
			newData.BigHandPosY = data.BigHandPosY;
			newData.HighLightWidth = data.HighLightWidth;
			newData.HighLightHeight = data.HighLightHeight;
			newData.IsFinished = data.IsFinished;
			newData.IsCoverMask = data.IsCoverMask;
			newData.chapter_id = data.chapter_id;
			newData.turn_id = data.turn_id;
			newData.gap_time = data.gap_time;
			newData.RotationX = data.RotationX;
			newData.RotationY = data.RotationY;
			newData.IsSpell = data.IsSpell;
			newData.pos43X = data.pos43X;
			newData.pos43Y = data.pos43Y;
			newData.iPhoneXX = data.iPhoneXX;
			newData.iPhoneXY = data.iPhoneXY;
			newData.pos85X = data.pos85X;
			newData.pos85Y = data.pos85Y;
			return newData;
		}

		/// <summary>
		/// A blank string means None; otherwise the integer is cast to the enum without a range
		/// check.
		/// </summary>
		private NtTutorialUIType SafeConverUIType(string s)
		{
			NtTutorialUIType mUIType = Tutorial.NtTutorialUIType.None;
			if (!string.IsNullOrEmpty(s))
			{
				mUIType = (NtTutorialUIType)int.Parse(s);
			}
			return mUIType;
		}
		private NtBigHandType SafeConverBigType(string s)
		{
			NtBigHandType bigType = Tutorial.NtBigHandType.None;
			if (!string.IsNullOrEmpty(s))
			{
				bigType = (NtBigHandType)int.Parse(s);
			}
			return bigType;
		}

		private NtSmallHandType SafeConverSmallType(string s)
		{
			NtSmallHandType smallType = Tutorial.NtSmallHandType.None;
			if (!string.IsNullOrEmpty(s))
			{
				smallType = (NtSmallHandType)int.Parse(s);
			}
			return smallType;
		}

		/// <summary>
		/// Shared by the optional float columns: a blank string gives 0f, but non-numeric text
		/// still throws.
		/// </summary>
		private float SafeConvert(string s)
		{
			float result = 0f;
			if (!string.IsNullOrEmpty(s))
			{
				result = float.Parse(s);
			}
			return result;
		}

		/// <summary>
		/// Uses the same blank-to-0 rule for integer columns, so for example an empty
		/// HighLightWidth cell becomes 0.
		/// </summary>
		private int SafeConvertInt(string s)
		{
			int result = 0;
			if (!string.IsNullOrEmpty(s))
			{
				result = int.Parse(s);
			}
			return result;
		}

		/// <summary>
		/// Strips parentheses, trims outer spaces and splits on commas. Example: "(1.5,2,3)" gives
		/// (1.5, 2, 3) and "4,5" gives (4, 5, 0). An empty string, or text with one part or more
		/// than three parts, gives Vector3.zero.
		/// </summary>
		public Vector3 GetVec3ByString(string p_sVec3)
		{
			if(p_sVec3.Length <= 0)
			{
				return Vector3.zero;
			}

			p_sVec3 = p_sVec3.Replace("(","");
			p_sVec3 = p_sVec3.Replace(")","");

			string[] lst = p_sVec3.Trim(' ').Split(',');

			if(lst != null && lst.Length == 3)
			{
				float x = float.Parse(lst[0]);
				float y = float.Parse(lst[1]);
				float z = float.Parse(lst[2]);
				return new Vector3(x,y,z);
			}
			else if(lst != null && lst.Length == 2)
			{
				float x = float.Parse(lst[0]);
				float y = float.Parse(lst[1]);
				float z = 0.0f;
				return new Vector3(x,y,z);
			}

			return Vector3.zero;
		}

		/// <summary>
		/// 初期化を行う
		/// </summary>
		public override void InitText(IDictionary<string, string> txtDic)
		{
			if (txtDic == null)
			{

				return;
			}

			// Only desc is ever substituted, and an empty desc is left as is without a lookup.
			if (string.IsNullOrEmpty(desc))
			{
				return;
			}

			if (txtDic.ContainsKey(desc))
			{
				desc = txtDic[desc];
			}
		}
	}

}
