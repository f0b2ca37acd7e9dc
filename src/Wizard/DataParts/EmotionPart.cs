/*
 * Adds two emotion tables to the master data, each built on the first read of its property and
 * kept in a field for later reads. The stamps by id come through the shared CSV loader. The config
 * texts by key are parsed straight from a CSV text asset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Cute.Toolbox;

namespace Wizard
{
	public static partial class Data
	{
		public partial class MasterData
		{
			Dictionary<int, ZenvalorEmotionData> m_ZenvalorEmotionData;
			Dictionary<string, string> m_ZenvalorEmotionConfigTextDic;

			/// <summary>Emotion stamps by id.</summary>
			public Dictionary<int, ZenvalorEmotionData> ZenvalorEmotionData {
				get { return m_ZenvalorEmotionData ?? (m_ZenvalorEmotionData = LoadCommonDict<ZenvalorEmotionData>("Csv/emotion")); }
			}

			/// <summary>The emotion config's texts by key (rows of key,text).</summary>
			public Dictionary<string, string> ZenvalorEmotionConfigTextDic {
				get {
					if (m_ZenvalorEmotionConfigTextDic == null) {
						// The field is set before the asset is read, so a missing asset leaves an
						// empty table that is never reloaded.
						m_ZenvalorEmotionConfigTextDic = new Dictionary<string, string>();
						TextAsset csv = ResourcesManager.LoadObject("Csv/emotion_text", true) as TextAsset;
						if (csv != null) {
							foreach (ArrayList row in Cute.Utility.ConvertCSV(csv.ToString(), true)) {
								// Column 0 is the key and column 1 the text; a repeated key keeps
								// the last row's text.
								m_ZenvalorEmotionConfigTextDic[(string)row[0]] = (string)row[1];
							}
						}
					}
					return m_ZenvalorEmotionConfigTextDic;
				}
			}
		}
	}
}
