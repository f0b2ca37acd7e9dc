using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;
using static Cute.Toolbox;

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
			Dictionary<string, Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>> m_SkinEmotionDic;

			/// <summary>The skin shop's texts by key, from the skin info API; a voice actor's name is shown through it.</summary>
			public Dictionary<string, string> LeaderSkinProductTextDic { get; } = new Dictionary<string, string>();

			/// <summary>Each skin's emotions (voice and motion) by skin id, from the skin emotion master (rows of skin_id, emotion, motion_id) read on first use.</summary>
			public Dictionary<string, Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>> SkinEmotionDic {
				get {
					if (m_SkinEmotionDic == null) {
						m_SkinEmotionDic = new Dictionary<string, Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>>();
						TextAsset csv = ResourcesManager.LoadObject("Csv/skin_emotion", true) as TextAsset;
						if (csv != null) {
							foreach (ArrayList row in Cute.Utility.ConvertCSV(csv.ToString(), true)) {
								string skinId = (string)row[0];
								if (!m_SkinEmotionDic.ContainsKey(skinId)) {
									m_SkinEmotionDic[skinId] = new Dictionary<ClassCharaPrm.EmotionType, SkinEmotionData>();
								}
								var emotion = (ClassCharaPrm.EmotionType)Enum.Parse(typeof(ClassCharaPrm.EmotionType), (string)row[1]);
								m_SkinEmotionDic[skinId][emotion] = new SkinEmotionData { motion_id = int.Parse((string)row[2]) };
							}
						}
					}
					return m_SkinEmotionDic;
				}
			}
		}
	}
}
