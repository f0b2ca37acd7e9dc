using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard.Bingo
{
	/// <summary>Draws buyNum bingo balls; Result holds the squares hit, the lines completed and the rewards.</summary>
	public class BingoDrawTask : BaseTask
	{
		/// <summary>A reward got from a line or a treasure box (_gradeId: the box's grade).</summary>
		public class RewardData
		{
			public int RewardType { get; set; }
			public long RewardUserGoodsId { get; set; }
			public int RewardNum { get; set; }
			public int? _gradeId { get; set; }
		}

		public class BingoDrawTaskData
		{
			public List<int> HitSquareIdList { get; set; } = new List<int>();
			/// <summary>The square ids of each line the draw completed.</summary>
			public List<List<int>> CompletedLineConditionList { get; set; } = new List<List<int>>();
			public List<RewardData> LineRewardData { get; set; } = new List<RewardData>();
			public List<RewardData> TreasureBoxReawrdList { get; set; } = new List<RewardData>();
		}

		public BingoDrawTaskData Result { get; private set; }

		public BingoDrawTask()
		{
			type = ApiType.Type.BingoDraw;
		}

		public void SetParameter(int drawNum, int viewerId)
		{
			Params = new BingoDrawParam { draw_num = drawNum, viewer_id = viewerId };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			Result = JsonMapper.ToObject<BingoDrawTaskData>(ResponseData["data"].ToJson());
			return result;
		}

		public class BingoDrawParam : BaseParam
		{
			public int draw_num;
			public int viewer_id;
		}
	}
}
