/*
 * Records which virtual cards have already had a skill-end hook attached, identifying each card by
 * its side and CardIndex.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// AIで使用する、カード能力の早出しタイミングの情報を管理するクラス
	/// 同じ効果のタグは、一つのカードに対して一つしか与えられない前提のコードが存在する為、
	/// 一枚のカードに対して一つの情報しか登録できない
	/// </summary>
	public class AIAttachedEventRecordCollection
	{
		List<CardIdInfo> _attachedEventCardList;

		/// <summary>
		/// カードを登録する
		/// </summary>
		public void RegisterCard(AIVirtualCard card, AIScriptTokenArgType timing)
		{
			// The list is created lazily on first registration; RegisterCard adds an entry without
			// checking for an existing one, so callers check IsRegisterdCard first, as
			// AttachRandomSelectEventToCardList does.
			if(_attachedEventCardList == null)
			{
				_attachedEventCardList = new List<CardIdInfo>();
			}

			_attachedEventCardList.Add(new CardIdInfo()
								   {
								       IsAlly = card.IsAlly,
								       CardIndex = card.CardIndex,
								       Timing = timing,
								   });
		}

		/// <summary>
		/// 指定のカードが登録されているかを返す
		/// </summary>
		public bool IsRegisterdCard(AIVirtualCard card, AIScriptTokenArgType timing)
		{
			if(_attachedEventCardList == null) 
				return false;

			for (var index = 0; index < _attachedEventCardList.Count; ++index)
			{
				var cardIdInfo = _attachedEventCardList[index];
				// A match needs only IsAlly and CardIndex to agree; neither the timing argument
				// nor the stored Timing takes part.
				if (cardIdInfo.IsAlly == card.IsAlly && cardIdInfo.CardIndex == card.CardIndex)
				{
					return true;
				}
			}

			return false;
		}

		struct CardIdInfo
		{
			/// <summary>
			/// 自分側のカードか
			/// </summary>
			public bool IsAlly;

			/// <summary>
			/// カード識別用のインデックス番号 (自分側と相手側で独立した番号を持つ)
			/// </summary>
			public int CardIndex;

			/// <summary>
			/// 早出しタイミング
			/// </summary>
			public AIScriptTokenArgType Timing;
		}
	}
}
