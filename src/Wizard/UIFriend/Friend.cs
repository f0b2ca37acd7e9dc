using System;
using UnityEngine;

namespace Wizard.UIFriend
{
	/// <summary>The friend screen; the chat skin list filters its skins through its filter panel.</summary>
	public class Friend : MonoBehaviour
	{
		public static Friend instance;

		/// <summary>Run with the class bitmask chosen in the filter panel (1: no filter).</summary>
		public Action<int> onFilterOutterUpdate;

		void Awake()
		{
			instance = this;
		}

		/// <summary>Opens the filter panel of type over skinList at depth.</summary>
		public void ShowFilterPanel(NtFriendMailView.FilterType type, int depth, NtSkinSelectList skinList)
		{
		}
	}
}
