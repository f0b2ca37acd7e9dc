using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>Chooses the class of a rotation starter pack; Decide buys its packs for that class.</summary>
	public class StarterClassSelectDialog : MonoBehaviour
	{
		[SerializeField]
		private UIButton _decideButton;

		[SerializeField]
		private UIGrid _classButtonGrid;

		[SerializeField]
		private ClassSelectionButton _classButtonParts;

		/// <summary>Each class's button, by class id.</summary>
		private readonly Dictionary<int, ClassSelectionButton> _classButtons = new Dictionary<int, ClassSelectionButton>();

		/// <summary>The class chosen; the last choice to begin with.</summary>
		public int SelectedClassId { get; private set; }

		/// <summary>A button per class; a click chooses it, and every class but the chosen one is darkened.</summary>
		public void Init(DialogBase dialog, PackConfig packConfig, PackChildGachaInfo info, int selectedClassId,
			Action<PackConfig, PackChildGachaInfo, int, int[], CardBasePrm.ClanType> purchase, Action<int> onSelect)
		{
			_classButtonParts.gameObject.SetActive(false);
			for (int classId = (int)CardBasePrm.ClanType.MIN; classId <= (int)CardBasePrm.ClanType.NEMESIS; classId++) {
				int id = classId;
				GameObject buttonObj = NGUITools.AddChild(_classButtonGrid.gameObject, _classButtonParts.gameObject);
				buttonObj.SetActive(true);
				ClassSelectionButton button = buttonObj.GetComponent<ClassSelectionButton>();
				button.Init(GameMgr.GetIns().GetDataMgr().GetCharaPrmByClassId(id), null, (clicked) => SelectClass(id), false, false, false);
				_classButtons[id] = button;
			}
			_classButtonGrid.Reposition();
			SelectClass(selectedClassId);
			_decideButton.onClick.Add(new EventDelegate(() => {
				onSelect(SelectedClassId);
				dialog.Close();
				purchase(packConfig, info, GachaUI.ROTATION_STARTER_PACK_NUM, null, (CardBasePrm.ClanType)SelectedClassId);
			}));
		}

		public void SelectClass(int classId)
		{
			SelectedClassId = classId;
			foreach (KeyValuePair<int, ClassSelectionButton> pair in _classButtons) {
				pair.Value.SetDarkMaskVisible(pair.Key != classId);
			}
		}
	}
}
