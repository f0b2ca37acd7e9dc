using System.Collections.Generic;
using UnityEngine;

namespace Wizard.Bingo
{
	/// <summary>The list of every line reward of the sheet: a row a line (its number, its reward, whether it is got).</summary>
	public class BingoRewardsDialog : MonoBehaviour
	{
		[SerializeField]
		private UIGrid _grid;

		/// <summary>A line's row, as the page's side bar shows it.</summary>
		[SerializeField]
		private AchievementWindowBase _itemPrefab;

		private ResourceHandler _resourceHandler;

		public static DialogBase Create(GameObject prefab, BingoInfoTask.BingoInfoData infoData)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.L);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
			GameObject content = NGUITools.AddChild(dialog.gameObject, prefab);
			dialog.SetObj(content);
			content.GetComponent<BingoRewardsDialog>().SetRewards(infoData.CurrentLineRewardList);
			return dialog;
		}

		private void SetRewards(List<BingoInfoTask.LineRewardData> lineRewards)
		{
			_resourceHandler = NGUITools.AddMissingComponent<ResourceHandler>(gameObject);
			for (int i = 0; i < lineRewards.Count; i++) {
				AchievementWindowBase item = NGUITools.AddChild(_grid.gameObject, _itemPrefab.gameObject).GetComponent<AchievementWindowBase>();
				item.gameObject.SetActive(true);
				item.SetBingoSideBarRewards(lineRewards[i].LineNum, lineRewards[i].Reward, lineRewards[i].IsCleared, i + 1 < lineRewards.Count, _resourceHandler);
			}
			_grid.Reposition();
		}

		private void OnDestroy()
		{
			if (_resourceHandler != null) {
				_resourceHandler.UnloadAll();
			}
		}
	}
}
