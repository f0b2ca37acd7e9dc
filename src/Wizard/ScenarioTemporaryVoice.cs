/*
 * Works out which temporary voice assets a scenario's script plays and downloads those that are
 * not yet available. GetDownloadInfoCoroutine loads the diff list, then the first-half parameter
 * CSV and, when there is one, the second-half CSV. For each half it prefers the diff file if the
 * list names it. It then extracts voice names from command-3 rows and resolves them to asset
 * handles under "v/t/". The handles that need a download supply the names and total size to the
 * callback. DownloadCoroutine takes that result and downloads the group. Each loading helper hands
 * its result on before removing the asset it loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Wizard;
using Cute;
using UnityEngine;

namespace Wizard
{
	public static class ScenarioTemporaryVoice
	{
		public class ScenarioInfo
		{
			public int SectionId { get; }
			public int? ChapterClassId { get; }
			public int ChapterId { get; }
			public int? SubChapterId { get; }
			public bool ExistsSecondHalf { get; }

			public ScenarioInfo(int sectionId, int? chapterClassId, int chapterId, int? subChapterId, bool existsSecondHalf)
			{
				SectionId = sectionId;
				ChapterClassId = chapterClassId;
				ChapterId = chapterId;
				SubChapterId = subChapterId;
				ExistsSecondHalf = existsSecondHalf;
			}
		}

		public class DownloadInfo
		{
			public List<string> AssetNames { get; }
			public float TotalSize { get; }
			/// <summary>
			/// This is false for an empty list, and DownloadCoroutine then skips the download.
			/// </summary>
			public bool NeedsDownload => AssetNames.Any();

			public DownloadInfo(List<string> assetNames, float totalSize)
			{
				AssetNames = assetNames;
				TotalSize = totalSize;
			}
		}

		// 3（VOICE_CUE型）コマンドにより再生される仮ボイスを取得する
		// ※コマンド名ではなくデータ内容で判断
		public static IEnumerator GetDownloadInfoCoroutine(ScenarioInfo scenarioInfo, System.Action<DownloadInfo> finishCallback)
		{
			// The centre loading indicator stays up across every load and is closed only after
			// finishCallback has run.
			UIManager metaUIManager = UIManager.GetInstance();			
			metaUIManager.createInSceneCenterLoading(false, false);
			string diffParamListText = null;
			// 差分パラメータ一覧取得
			yield return GetDiffParamListTextCoroutine((result) =>
			{
				diffParamListText = result;
			});

			// 前半部パラメータファイル取得
			List<ArrayList> paramCsvs = new List<ArrayList>();
			yield return GetParamCsvCoroutine(ScenarioPart.FirstHalf, scenarioInfo, diffParamListText, (result) =>
			{
				paramCsvs.Add(result);
			});

			// 後半部パラメータファイル取得
			if (scenarioInfo.ExistsSecondHalf)
			{
				yield return GetParamCsvCoroutine(ScenarioPart.SecondHalf, scenarioInfo, diffParamListText, (result) =>
				{
					paramCsvs.Add(result);
				});
			}

			// Distinct runs before the handle lookup, so a voice used several times is looked up
			// and counted once. Null handles and assets not flagged for redownload are dropped.
			var temporaryVoiceAssetHandleList = paramCsvs
				.SelectMany(x => GeTemporaryVoiceNames(x))
				.Distinct()
				.Select(x => Toolbox.AssetManager.GetAssetHandle($"v/t/{x}.acb", true))
				.Where(x => (x != null) && x.isReDownloadAsset(CustomPreference.IsNormalResource))
				.ToList();

			// ダウンロードファイル名とサイズの合計値を返却
			finishCallback.Call(new DownloadInfo(temporaryVoiceAssetHandleList.Select(x => x.AssetName).ToList(), temporaryVoiceAssetHandleList.Sum(x => x.manifestDataSize)));

			metaUIManager.closeInSceneCenterLoading(true);
		}

		private static IEnumerator GetDiffParamListTextCoroutine(System.Action<string> finishCallback)
		{
			TextAsset textAsset = default;
			string assetName = default;
			yield return LoadAndGetAssetCoroutine<TextAsset>("scenario_param_diff_list", ResourcesManager.AssetLoadPathType.StoryParamDiff, (arg1, arg2) => { textAsset = arg1; assetName = arg2; });
			// The text is read before RemoveAsset, because the asset is released right after.
			finishCallback(textAsset.text);
			Toolbox.ResourcesManager.RemoveAsset(assetName);
		}

		private static IEnumerator GetParamCsvCoroutine(ScenarioPart part, ScenarioInfo scenarioInfo, string diffParamListText, System.Action<ArrayList> finishCallback)
		{
			string scenarioId = ScenarioId.GetScenarioId(scenarioInfo.SectionId, scenarioInfo.ChapterClassId, scenarioInfo.ChapterId, scenarioInfo.SubChapterId, part);
			string paramName = "scenario_param_" + scenarioId;
			string paramDiffName = "scenario_param_diff_" + scenarioId;

			// The diff list is searched as plain text. For example, if it contains
			// "scenario_param_diff_X.csv" for this scenario id, the diff variant and the
			// StoryParamDiff path are used. Otherwise the base parameter file is used.
			bool exists = diffParamListText.Contains(paramDiffName + ".csv");
			string assetBaseName = exists ? paramDiffName : paramName;
			ResourcesManager.AssetLoadPathType loadPathType = exists ? ResourcesManager.AssetLoadPathType.StoryParamDiff : ResourcesManager.AssetLoadPathType.StortyParam;

			TextAsset textAsset = default;
			string assetName = default;
			yield return LoadAndGetAssetCoroutine<TextAsset>(assetBaseName, loadPathType, (arg1, arg2) => { textAsset = arg1; assetName = arg2; });
			finishCallback(Utility.ConvertCSV(textAsset.ToString(), true));
			Toolbox.ResourcesManager.RemoveAsset(assetName);
		}

		private static IEnumerator LoadAndGetAssetCoroutine<T>(string assetBaseName, ResourcesManager.AssetLoadPathType loadPathType, System.Action<T, string> finishCallback) where T : class
		{
			var resourcesManager = Toolbox.ResourcesManager;
			string assetName = resourcesManager.GetAssetTypePath(assetBaseName, loadPathType);
			// LoadObject is called only after the asynchronous load has been awaited.
			yield return resourcesManager.LoadAssetAsync(assetName);
			// The as cast gives null when the loaded object is not a T.
			var asset = resourcesManager.LoadObject(resourcesManager.GetAssetTypePath(assetBaseName, loadPathType, true)) as T;
			finishCallback(asset, assetName);
		}

		// スクリプトのパラメータに含まれる仮ボイスを取得
		private static IEnumerable<string> GeTemporaryVoiceNames(ArrayList paramCsv)
		{
			// Each row holds a command number, then a count, then that many voice names. For
			// example, the row 3,2,a,b yields a and b, if each is a temporary voice.
			foreach (ArrayList arrayList in paramCsv)
			{
				var items = arrayList.ToArray(typeof(string)) as string[];
				int index = 0;

				// コマンド番号は3（VOICE_CUE）のデータを対象とする
				if (int.Parse(items[index]) != 3)
				{
					continue;
				}
				int dataNum = int.Parse(items[++index]);
				for (int i = 0; i < dataNum; ++i)
				{
					var voiceName = items[++index];
					if (!Toolbox.AssetManager.IsTemporaryVoice(voiceName))
					{
						continue;
					}
					// Names are produced lazily, so this parsing only runs when SelectMany is
					// enumerated by ToList.
					yield return voiceName;
				}
			}
		}

		public static IEnumerator DownloadCoroutine(DownloadInfo downloadInfo, System.Action finishCallback)
		{
			// When nothing needs downloading, the coroutine ends here without invoking
			// finishCallback.
			if (!downloadInfo.NeedsDownload)
			{
				yield break;
			}
			yield return Toolbox.ResourcesManager.DownloadAssetGroup(downloadInfo.AssetNames, finishCallback);
		}
	}
}
