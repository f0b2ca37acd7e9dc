using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>Chooses the class of a rotation starter pack; Decide buys its packs for that class.</summary>
	public class StarterClassSelectDialog : MonoBehaviour
	{
		[SerializeField]
		private UIButton _decideButton;

		/// <summary>The class chosen; the last choice to begin with.</summary>
		public int SelectedClassId { get; private set; }

		public void Init(DialogBase dialog, PackConfig packConfig, PackChildGachaInfo info, int selectedClassId,
			Action<PackConfig, PackChildGachaInfo, int, int[], CardBasePrm.ClanType> purchase, Action<int> onSelect)
		{
			SelectedClassId = selectedClassId;
			_decideButton.onClick.Add(new EventDelegate(() => {
				onSelect(SelectedClassId);
				dialog.Close();
				purchase(packConfig, info, GachaUI.ROTATION_STARTER_PACK_NUM, null, (CardBasePrm.ClanType)SelectedClassId);
			}));
		}

		public void SelectClass(int classId)
		{
			SelectedClassId = classId;
		}
	}
}
