using System.Collections.Generic;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The leader skins on sale, from the skin info API.</summary>
		public static SkinPurchaseInfoData SkinPurchaseInfo { get; } = new SkinPurchaseInfoData();

		/// <summary>The deck code and its QR picture from the last deck code made.</summary>
		public static GenerateDeckCodeData GenerateDeckCode { get; } = new GenerateDeckCodeData();

		public partial class MasterData
		{
			/// <summary>The skin shop's texts by key; a voice actor's name is shown through it.</summary>
			public Dictionary<string, string> LeaderSkinProductTextDic { get; } = new Dictionary<string, string>();

			/// <summary>Each skin's emotions (voice and motion) by skin id.</summary>
			public Dictionary<string, Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>> SkinEmotionDic { get; } = new Dictionary<string, Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>>();
		}
	}
}
