/*
 * Keeps a list of tag-removal entries, each naming a card by side and CardIndex along with a tag,
 * and strips those tags from a matching virtual card on request.
 */
using System.Collections.Generic;
using System.Linq;


namespace Wizard
{
	/// <summary>
	/// 消すことを『指定』したタグの情報を管理するクラス
	/// </summary>
	public class AIRemovedTagCollection
	{
		/// <summary>
		/// タグを消すことを『指定』したすべてのカード
		/// </summary>
		public List<AIRemovedTagInformation> AllList;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AIRemovedTagCollection()
		{
			AllList = null;
		}

		/// <summary>
		/// 自身と同じ情報を持つインスタンスを作る
		/// </summary>
		/// <returns></returns>
		public AIRemovedTagCollection Clone()
		{
			var clone = new AIRemovedTagCollection();
			if(this.AllList != null) {
				// The clone gets its own list, so entries added to it later do not appear in the
				// original.
				clone.AllList = new List<AIRemovedTagInformation>(this.AllList);
			}

			return clone;
		}

		/// <summary>
		/// 登録する
		/// </summary>
		/// <param name="info"></param>
		public void Add(AIRemovedTagInformation info)
		{
			AllList = AIParamQuery.AddElementToList(info, AllList, false);
		}

		/// <summary>
		/// 登録されているタグを指定のカードから除去する
		/// </summary>
		/// <param name="card"></param>
		public void RemoveTagFromCard(AIVirtualCard card)
		{
			if(AllList == null || AllList.Count <= 0)
				return;
			
			var field = card.SelfField;
			for(int index = 0 ; index < AllList.Count ; ++index) {
				var evt = AllList[index];
				// Several entries may name the same card; each matching entry removes its own tag,
				// with the card's SelfField as the field to update.
				if(evt.IsAlly != card.IsAlly || evt.CardIndex != card.CardIndex)
					continue;

				AIRemoveTagUtility.RemoveTagWithUpdatingFieldCardList(card, evt.Tag, field);
			}
		}

		/// <summary>
		/// 登録している情報を破棄する
		/// </summary>
		public void ClearAll()
		{
			// This leaves AllList null, the same state as a fresh instance.
			if(AllList != null) {
				AllList.Clear();
				AllList = null;
			}
		}
	}
}
