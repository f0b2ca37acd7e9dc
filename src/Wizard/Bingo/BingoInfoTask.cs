using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Bingo
{
	/// <summary>Reads the player's bingo sheet into Result.</summary>
	public class BingoInfoTask : BaseTask
	{
		/// <summary>One square of the sheet: its id, the number shown on it, whether it is stamped and its treasure box grade (0: none).</summary>
		public class SquareData
		{
			public int SquareId { get; set; }
			public int DisplayId { get; set; }
			public bool IsOpen { get; set; }
			public int TreasureBoxGradeId { get; set; }
		}

		/// <summary>The reward for completing LineNum lines, and whether it is got.</summary>
		public class LineRewardData
		{
			public int LineNum { get; set; }
			public BingoDrawTask.RewardData Reward { get; set; }
			public bool IsCleared { get; set; }
		}

		public class BingoInfoData
		{
			public string StartTime { get; set; }
			public string EndTime { get; set; }
			/// <summary>The notice page of the event; empty when there is none.</summary>
			public string NotificationId { get; set; } = "";
			public int SheetNum { get; set; }
			public int MaxSheetNum { get; set; }
			public int MaxSquareNum { get; set; }
			public int BingoTicketNum { get; set; }
			/// <summary>Tickets one draw costs.</summary>
			public int BingoDrawCost { get; set; }
			public List<SquareData> SquareDataList { get; set; } = new List<SquareData>();
			public List<LineRewardData> CurrentLineRewardList { get; set; } = new List<LineRewardData>();
		}

		public BingoInfoData Result { get; private set; }

		public BingoInfoTask()
		{
			type = ApiType.Type.BingoInfo;
		}

		public void SetParameter()
		{
			Params = new BaseParam();
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			Result = JsonMapper.ToObject<BingoInfoData>(ResponseData["data"].ToJson());
			return result;
		}
	}
}
