/*
 * Declares what battle code needs from a class status widget: showing and hiding it, loading its
 * effects under a parent, binding it to a player, and toggling selection, focus and touch.
 */
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.UI
{
	/// <summary>A class's status widget in battle.</summary>
	public interface IClassInfomationUI
	{
		GameObject GetInfomationUI();
		void ShowInfomation(bool playEffect = true);
		void HideInfomation();
		void HideOtherInfomation();
		void UpdateStatusPanelOnBattle(bool isPlayer);
		VfxBase LoadResources(Transform parent, bool isPlayer);
		void SetUpEvent(BattlePlayerBase player);
		void Recovery();
		void SetIsSelect(bool flg);
		void SetInCardFocus(bool flg);
		void SetTouchable(bool flag);
		void HideAlertExternal();
		void ShowClassDetailInformation(List<string> info);
	}
}
