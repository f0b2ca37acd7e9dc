using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	public static partial class Data
	{
		public partial class MasterData
		{
			/// <summary>AI deck id to the name of its file under "ai/".</summary>
			public AIDeckFileNameDataSet AIDeckFileNameList = new AIDeckFileNameDataSet();

			/// <summary>The AI CSV sets loaded so far.</summary>
			public List<AICsvLoadingInfo> LoadedAICsvList = new List<AICsvLoadingInfo>();

			/// <summary>
			/// Loads the AI CSV sets not loaded yet, then calls back: the AI tags of every card
			/// (Csv/ai/ai_basic) once, and each deck's own tags (Csv/ai/ + the deck's file name) into
			/// AIDeckDic under that name. Play styles and emotes have no CSV of their own here.
			/// </summary>
			public void LoadAICsvList(List<AICsvLoadingInfo> infos, Action onFinish)
			{
				if (AIBasicDataList.Count == 0) {
					ZenvalorLoadCsvData.GetInst().StatToLoadCommonList<AICardDataAsset>("Csv/ai/ai_basic", AIBasicDataList);
				}
				foreach (var info in infos) {
					if (!LoadedAICsvList.Any(x => x.DeckId == info.DeckId && x.StyleId == info.StyleId && x.EmoteId == info.EmoteId)) {
						string fileName = AIDeckFileNameList.GetFileName(info.DeckId);
						AIDeckDic[fileName] = LoadCommonList<AICardDataAsset>("Csv/ai/" + fileName);
						LoadedAICsvList.Add(info);
					}
				}
				onFinish?.Invoke();
			}
		}

		public class AIDeckFileNameDataSet
		{
			public Dictionary<int, string> FileNames = new Dictionary<int, string>();

			/// <summary>The deck's file name; "deck_" and the id when the master does not name it.</summary>
			public string GetFileName(int deckId)
			{
				return FileNames.TryGetValue(deckId, out string name) ? name : "deck_" + deckId;
			}
		}
	}
}
