using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>The sleeve picker of a deck: one button per owned sleeve; a tap chooses it and runs the decide callback.</summary>
	public class NtSleeveSelection : MonoBehaviour
	{
		[SerializeField]
		private UIGrid _grid;

		[SerializeField]
		private UIPanel _panel;

		public long nowSelectSleeveId;

		public void Init(long selectSleeveId, Action onDecide)
		{
			nowSelectSleeveId = selectSleeveId;
			foreach (Sleeve sleeve in Data.Master.SleeveMgr.GetAcquiredList())
			{
				long sleeveId = sleeve.sleeve_id;
				GameObject item = NGUITools.AddChild(_grid.gameObject);
				item.name = sleeveId.ToString();
				ToolboxGame.UIManager.getUIBase_CardManager().SetSleeveTexture(item.AddComponent<UITexture>(), sleeveId);
				UIEventListener.Get(item).onClick = g =>
				{
					nowSelectSleeveId = sleeveId;
					onDecide();
				};
			}
			_grid.Reposition();
		}

		/// <summary>Draws the list above the dialog it is in.</summary>
		public void ResortDepth(DialogBase dialog)
		{
			_panel.depth += dialog.GetPanelDepth();
		}
	}
}
