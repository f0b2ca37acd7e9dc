/*
 * Hides a card's chant count icon. A view that is not a FieldBattleCardView, or one with no icon,
 * just ends. The icon is deactivated, not destroyed, so ShowChantCountVfx can show it again.
 */
using Cute;
using Wizard.Battle.Resource;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// 詠唱カウント削除VFX
	/// </summary>
	public class RemoveChantCountVfx : VfxBase
	{
		public FieldBattleCardView m_fieldView;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RemoveChantCountVfx( IBattleCardView cardView )
		{
			m_fieldView = cardView as FieldBattleCardView;
		}

		public override void Play()
		{
			if( m_fieldView==null || m_fieldView.ChantCountIcon == null ) {
				IsEnd = true;
				return;
			} 

			m_fieldView.ChantCountIcon.SetActive( false );
			IsEnd = true;
		}
	}
}
