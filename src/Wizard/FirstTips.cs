using UnityEngine;

namespace Wizard
{
	/// <summary>The tips shown the first time a screen opens; once seen, saved on the device.</summary>
	public class FirstTips
	{
		public enum TipsType
		{
			DeckAfterFormatUser,
			CompetitionVer2,
			GachaPointExchange,
			ShopCardPack,
			Bingo,
			Battle,
			BattleBeforeFormatUser,
			Card,
			DeckBeforeFormatUser,
			SoroPlay,
			SoroPlayOnlydAssist,
		}

		private const string KEY = "FIRST_TIPS_";

		public static bool IsFirstTipsOpen(TipsType type)
		{
			return PlayerPrefs.GetInt(KEY + type, 0) == 0;
		}

		public static void SaveFinishFirstTips(TipsType type)
		{
			PlayerPrefs.SetInt(KEY + type, 1);
			PlayerPrefs.Save();
		}
	}
}
