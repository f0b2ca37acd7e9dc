/*
 * Reads configuration CSVs into master data tables, each on the first read of its property. Each
 * getter stores its collection in a field, so a file is read at most once per MasterData instance.
 * The tutorial, simple effect and item tables go through LoadCommonDict. The skin table is keyed
 * by its skin_id column. LoadCommonDict and LoadCommonList hand a new empty collection to the
 * ZenvalorLoadCsvData instance to fill, and return it.
 */
using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The configuration CSVs shipped under Resources/Csv, each read on its first use.</summary>
		public partial class MasterData
		{
			Dictionary<int, ZenvalorTutorialData> m_ZenvalorTutorialDic;
			Dictionary<int, ZenvalorSimpleEffect> m_ZenvalorSimlpeEffectDic;
			Dictionary<int, ZenvalorItemData> m_ZenvalorItemDic;
			Dictionary<int, ZenvalorSkinData> m_SkinDataDic;

			public Dictionary<int, ZenvalorTutorialData> ZenvalorTutorialDic {
				get { return m_ZenvalorTutorialDic ?? (m_ZenvalorTutorialDic = LoadCommonDict<ZenvalorTutorialData>("Csv/tutorial")); }
			}

			/// <summary>Device models that get the simple battle effects.</summary>
			public Dictionary<int, ZenvalorSimpleEffect> ZenvalorSimlpeEffectDic {
				get { return m_ZenvalorSimlpeEffectDic ?? (m_ZenvalorSimlpeEffectDic = LoadCommonDict<ZenvalorSimpleEffect>("Csv/simple_effect")); }
			}

			public Dictionary<int, ZenvalorItemData> ZenvalorItemDic {
				get { return m_ZenvalorItemDic ?? (m_ZenvalorItemDic = LoadCommonDict<ZenvalorItemData>("Csv/item")); }
			}

			/// <summary>Skins by skin_id.</summary>
			public Dictionary<int, ZenvalorSkinData> SkinDataDic {
				get {
					if (m_SkinDataDic == null) {
						// The field is set before loading, so a load that finds nothing or throws
						// still leaves a table that is not loaded again.
						m_SkinDataDic = new Dictionary<int, ZenvalorSkinData>();
						ZenvalorLoadCsvData.GetInst().StartToLoadDict<ZenvalorSkinData>("Csv/skin", m_SkinDataDic, "skin_id");
					}
					return m_SkinDataDic;
				}
			}

			static Dictionary<int, T> LoadCommonDict<T>(string fileName) where T : class
			{
				// A new dictionary per call, so the tables never share storage.
				var dict = new Dictionary<int, T>();
				ZenvalorLoadCsvData.GetInst().StartToLoadCommonDict<T>(fileName, dict);
				return dict;
			}

			static List<T> LoadCommonList<T>(string fileName) where T : class
			{
				var list = new List<T>();
				ZenvalorLoadCsvData.GetInst().StatToLoadCommonList<T>(fileName, list);
				return list;
			}
		}
	}
}
