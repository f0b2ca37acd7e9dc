using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// 付与タグの情報(付与先/条件/付与対象/チッ消えタイミング)および指定カードへの付与処理を管理するクラス
	/// </summary>
	public class AIAttachTagReceiverInformation
	{
		/// <summary>
		/// 付与先判断用のフィルタ
		/// </summary>
		public List<AIScriptTokenBase> ReceiverFilters
		{
			get; private set;
		}

		/// <summary>
		/// ゲーム中の付与先フィルタかどうかの判断用フィルタ
		/// </summary>
		public List<AIScriptTokenBase> TriggerFilters
		{
			get; private set;
		}

		/// <summary>
		/// 付与予定タグ
		/// </summary>
		public AIPlayTag ReceiveTag
		{
			get;
			private set;
		}

		/// <summary>
		/// タグの消失タイミング
		/// </summary>
		public AIScriptTokenArgType RemoveTiming
		{
			get;
			private set;
		}

		/// <summary>
		/// タグの選択形式
		/// </summary>
		public AIScriptTokenArgType SelectType
		{
			get;
			private set;
		}

		/// <summary>
		/// 選択数
		/// </summary>
		public int SelectCount
		{
			get;
			private set;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="receiverFilters"></param>
		/// <param name="triggerFilters"></param>
		/// <param name="tag"></param>
		/// <param name="removeTiming"></param>
		/// <param name="selectType"></param>
		/// <param name="selectCount"></param>
		public AIAttachTagReceiverInformation(
			List<AIScriptTokenBase> receiverFilters,
			List<AIScriptTokenBase> triggerFilters,
			AIPlayTag tag,
			AIScriptTokenArgType removeTiming,
			AIScriptTokenArgType selectType = AIScriptTokenArgType.ALL_SELECT,
			int selectCount = 1)
		{
			// Filter lists are kept by reference. With all setters private, the fields stay fixed
			// after construction.
			this.ReceiverFilters = receiverFilters;
			this.TriggerFilters = triggerFilters;
			this.ReceiveTag = tag;
			this.RemoveTiming = removeTiming;
			// By default every candidate is selected and the count is 1. RANDOM_SELECT and
			// RANDOM_MULTI_SELECT are the values FindRandomSelectAttachTag looks for.
			this.SelectType = selectType;
			this.SelectCount = selectCount;
		}
	}
}
