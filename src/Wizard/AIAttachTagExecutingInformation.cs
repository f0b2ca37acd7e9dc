/*
 * Holds a situation snapshot and a map from each providing card to the tag-receiver entries it
 * will attach, and can list the providers whose entries use random selection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// 付与予定タグの情報
	/// </summary>
	public class AIAttachTagExecutingInformation
	{
		/// <summary>
		/// 参照した状況の情報 (ターン数、自分/相手の場の情報) 
		/// </summary>
		public AISituationInfo Situation
		{
			get; private set;
		}

		/// <summary>
		/// 各提供者と提供者が付与するタグの情報のDictionary
		/// KeyのForeachで順番に付与を行う
		/// </summary>
		public Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>> ProviderAndAttachTagList
		{
			get;
			private set;
		}

		/// <summary>
		/// メンバー変数の値のみを指定するコンストラクタ
		/// </summary>
		/// <param name="situation"></param>
		/// <param name="attachTagInfos"></param>
		public AIAttachTagExecutingInformation(
			AISituationInfo situation,
			Dictionary<AIVirtualCard, List<AIAttachTagReceiverInformation>> attachTagInfos)
		{
			this.Situation = situation;
			this.ProviderAndAttachTagList = attachTagInfos;
		}

		/// <summary>
		/// AttachTag情報の中から、Selectタイプがランダムのものを持つカード情報を抽出して返す
		/// </summary>
		/// <returns>対象カードを格納したリストまたは存在しない場合はnull</returns>
		public List<AIVirtualCard> FindRandomSelectAttachTag()
		{
			List<AIVirtualCard> list = null;

			// A null or empty map yields null, the same result as a map with no random-select
			// entry, because list starts null and is only filled on a match.
			if (ProviderAndAttachTagList == null || ProviderAndAttachTagList.Count <= 0)
				return null;

			// 付与情報の中から、Selectタイプにランダムな情報が一つでも含まれる提供者の情報を取得
			foreach (var key in this.ProviderAndAttachTagList.Keys)
			{
				foreach (var attachTagInfo in ProviderAndAttachTagList[key])
				{
					if (attachTagInfo.SelectType == AIScriptTokenArgType.RANDOM_SELECT
						|| attachTagInfo.SelectType == AIScriptTokenArgType.RANDOM_MULTI_SELECT)
					{
						// The break means each provider key is passed to AddElementToList at most
						// once; keys come in dictionary enumeration order.
						list = AIParamQuery.AddElementToList(key, list, false);
						break;
					}
				}
			}

			return list;
		}
	}
}
