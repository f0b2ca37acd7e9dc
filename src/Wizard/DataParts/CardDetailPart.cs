using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		public partial class MasterData
		{
			/// <summary>The forum's short id of each card id.</summary>
			public Dictionary<int, int> CardShortIdDic = new Dictionary<int, int>();

			/// <summary>The card filter's keyword categories.</summary>
			public CardFilterKeyWordMaster CardFilterKeyWord = new CardFilterKeyWordMaster();

			/// <summary>The id of each battle keyword by its master key.</summary>
			public Dictionary<string, string> BattleKeyWordTitleDic = new Dictionary<string, string>();

			/// <summary>The licensed version of each card that has one, by card id.</summary>
			public Dictionary<int, CardCNBanshu> CardCNBanshuDic = new Dictionary<int, CardCNBanshu>();
		}
	}
}
