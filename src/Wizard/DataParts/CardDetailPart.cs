using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The card detail's masters, shipped under Resources/Csv and each read on its first use.</summary>
		public partial class MasterData
		{
			Dictionary<int, int> m_CardShortIdDic;
			CardFilterKeyWordMaster m_CardFilterKeyWord;
			Dictionary<string, string> m_BattleKeyWordTitleDic;
			Dictionary<int, CardCNBanshu> m_CardCNBanshuDic;

			/// <summary>The forum's short id of each card id (card_id, short_id).</summary>
			public Dictionary<int, int> CardShortIdDic {
				get {
					if (m_CardShortIdDic == null) {
						m_CardShortIdDic = new Dictionary<int, int>();
						foreach (CsvRow row in LoadCommonList<CsvRow>("Csv/card_short_id")) {
							m_CardShortIdDic[int.Parse(row.columns[0])] = int.Parse(row.columns[1]);
						}
					}
					return m_CardShortIdDic;
				}
			}

			/// <summary>The card filter's keyword categories (category, keyword), in their order.</summary>
			public CardFilterKeyWordMaster CardFilterKeyWord {
				get {
					if (m_CardFilterKeyWord == null) {
						m_CardFilterKeyWord = new CardFilterKeyWordMaster();
						foreach (CsvRow row in LoadCommonList<CsvRow>("Csv/card_filter_keyword")) {
							if (!m_CardFilterKeyWord.CategoryList.Contains(row.columns[0])) {
								m_CardFilterKeyWord.AddCategory(row.columns[0], new List<string>());
							}
							m_CardFilterKeyWord.GetCategory(row.columns[0]).Add(row.columns[1]);
						}
					}
					return m_CardFilterKeyWord;
				}
			}

			/// <summary>The id of each battle keyword by its master key (key, id).</summary>
			public Dictionary<string, string> BattleKeyWordTitleDic {
				get {
					if (m_BattleKeyWordTitleDic == null) {
						m_BattleKeyWordTitleDic = new Dictionary<string, string>();
						foreach (CsvRow row in LoadCommonList<CsvRow>("Csv/battle_keyword_title")) {
							m_BattleKeyWordTitleDic[row.columns[0]] = row.columns[1];
						}
					}
					return m_BattleKeyWordTitleDic;
				}
			}

			/// <summary>The licensed version of each card that has one, by card id.</summary>
			public Dictionary<int, CardCNBanshu> CardCNBanshuDic {
				get {
					if (m_CardCNBanshuDic == null) {
						m_CardCNBanshuDic = new Dictionary<int, CardCNBanshu>();
						foreach (CardCNBanshu banshu in LoadCommonList<CardCNBanshu>("Csv/card_cn_banshu")) {
							m_CardCNBanshuDic[int.Parse(banshu.card_id)] = banshu;
						}
					}
					return m_CardCNBanshuDic;
				}
			}

			/// <summary>A row of a master with no row class of its own.</summary>
			class CsvRow
			{
				public string[] columns;

				public CsvRow(string[] columns)
				{
					this.columns = columns;
				}
			}
		}
	}
}
