/*
 * Maps a card ID to a replacement card ID and its texture tiling and offset, but only when
 * Certification.IsBanshuOpen is true. CardCNBanshu holds one parsed CSV row. CardCNBanshuMaster is
 * a lazily built singleton that reads its lookup table from the master data. Every public lookup
 * goes through GetCardCNBanshuDataFromId, so each one returns the caller's own value when the flag
 * is off or no row exists.
 */
namespace Wizard
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Cute;
	
	public class CardCNBanshu
	{
		/// <summary>
		/// Columns are positional: column 0 is the card ID kept as text, and column 1 is the
		/// replacement ID, which must parse as an integer.
		/// </summary>
		public CardCNBanshu(string[] columns)
		{
			int index = 0;
			card_id = columns[index++];
			card_cn_set_id = int.Parse(columns[index++]);
		}
		
		public string card_id = "";
		public int card_cn_set_id;
	}
	
	public class CardCNBanshuMaster
	{
		private CardCNBanshuMaster(Data.MasterData master)
		{
			m_cardCNBanshuDic = master.CardCNBanshuDic;
		}
		
		/// <summary>
		/// Returns null until Data.Master is set. Once built, the instance keeps the dictionary
		/// reference it captured, so after the master data is replaced DeleteInstance must be
		/// called before the next call can pick up the new table.
		/// </summary>
		public static CardCNBanshuMaster GetInstance()
		{
			if (m_instance == null && Data.Master != null)
			{
				m_instance = new CardCNBanshuMaster(Data.Master);
			}
			return m_instance;
		}
		
		public static void DeleteInstance()
		{
			m_instance = null;
		}
		
		/// <summary>
		/// Returns null when the flag is off, when the table is missing or when the ID has no row.
		/// </summary>
		public CardCNBanshu GetCardCNBanshuDataFromId(int cardId)
		{
			CardCNBanshu card = null;
			if (!Certification.IsBanshuOpen)
			{
				return card;
			}
			if (m_cardCNBanshuDic != null)
			{
				m_cardCNBanshuDic.TryGetValue(cardId, out card);
			}
			return card;
		}
		
		
		/// <summary>
		/// Example: with a row mapping 100 to 200, passing 100 returns 200, and any unmapped ID
		/// comes back unchanged.
		/// </summary>
		public int GetCardCNBanshuIdFromId(int cardId)
		{
			int newCardId = cardId;
			CardCNBanshu cardCNBanshu = GetCardCNBanshuDataFromId (cardId);
			if (cardCNBanshu != null) {
				newCardId = cardCNBanshu.card_cn_set_id;
			}
			
			return newCardId;
		}
		
		/// <summary>
		/// The replacement card's parameters come from the default CardMaster, and isEvo picks
		/// EvolTilling over NormalTilling. If either lookup fails, the passed tilling is returned.
		/// </summary>
		public Vector2 GetCardCNBanshuTilling(int cardId, Vector2 tilling, bool isEvo)
		{
			Vector2 newTilling = tilling;
			CardCNBanshu cardCNBanshu = GetCardCNBanshuDataFromId(cardId);
			if (cardCNBanshu != null)
			{
				CardParameter cardPara =CardMaster.GetInstance(CardMaster.CardMasterId.Default).GetCardParameterFromId(cardCNBanshu.card_cn_set_id);
				if (cardPara != null)
				{
					if (!isEvo)
					{
						newTilling = cardPara.NormalTilling;
					}
					else
					{
						newTilling = cardPara.EvolTilling;
					}
				}
			}
			
			return newTilling;
		}
		
		/// <summary>
		/// Follows the same lookup path as GetCardCNBanshuTilling, choosing between NormalOffset
		/// and EvolOffset.
		/// </summary>
		public Vector2 GetCardCNBanshuOffset(int cardId, Vector2 offest, bool isEvo)
		{
			Vector2 newOffest = offest;
			CardCNBanshu cardCNBanshu = GetCardCNBanshuDataFromId(cardId);
			if (cardCNBanshu != null)
			{
				CardParameter cardPara =CardMaster.GetInstance(CardMaster.CardMasterId.Default).GetCardParameterFromId(cardCNBanshu.card_cn_set_id);
				if (cardPara != null)
				{
					if (!isEvo)
					{
						newOffest = cardPara.NormalOffset;
					}
					else
					{
						newOffest = cardPara.EvolOffset;
					}
				}
			}
			
			return newOffest;
		}
		
		private static CardCNBanshuMaster m_instance;
		private readonly IDictionary<int, CardCNBanshu> m_cardCNBanshuDic;
	}
}
