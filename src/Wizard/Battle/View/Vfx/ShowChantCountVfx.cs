/*
 * Shows a card's chant count in a label icon on a field card in play. When the icon does not exist
 * at construction, a parallel step loads the icon prefab, and another creates the icon under the
 * card wrap and sets the label. Otherwise a single step updates the label and shows the icon.
 * Nothing is registered for a non-field view or a card not in play.
 */
using Cute;
using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// 詠唱カウント表示設定
	/// </summary>
	public class ShowChantCountVfx : VfxWithLoadingSequential
	{
		private static readonly string ICON_PREFAB_PATH = "UI/Battle/ChantCountLabel";

		public ShowChantCountVfx(
			BattleCardBase card,
			int count,
			Wizard.Battle.Resource.IBattleResourceMgr resourceMgr)
		{
			// Negative counts are shown as 0.
			if (count < 0) { count = 0; }
			
			FieldBattleCardView cardView = card.BattleCardView as FieldBattleCardView;
			if (cardView == null || !card.IsInplay) { return; }

			if( cardView.ChantCountIcon==null ) {
				var sub = ParallelVfxPlayer.Create();
				sub.Register(InstantVfx.Create(()=>{
					// 初回のみPrefabを生成する。
					GameMgr.GetIns().GetPrefabMgr().Load(ICON_PREFAB_PATH);
				}));
				sub.Register(InstantVfx.Create(()=>{
					// Checked again at play time, since the icon may have been created after
					// construction; in that case it is only updated.
					if( cardView.ChantCountIcon==null ) {
						var cardTemplate = card.BattleCardView.GameObject.GetComponent<CardTemplate>();
						// Without a CardTemplate the step ends and no icon is made.
						if( cardTemplate==null ) { return; }
						
						var go = NGUITools.AddChild( 
							cardView.ChantCountIcon,
							GameMgr.GetIns().GetPrefabMgr().Get(ICON_PREFAB_PATH) );
						go.SetActive( true );
						go.transform.parent = cardTemplate.CardWrapObjTemp.transform;
						go.transform.localPosition = new UnityEngine.Vector3( 21.5f, -20f, -0.1f );
						go.transform.localScale = new UnityEngine.Vector3( 1f, 1f, 1f );
						go.transform.localRotation = UnityEngine.Quaternion.Euler( 0f, 0f, 0f );

						// The label text lives on the icon's first child.
						UILabel label = go.transform.GetChild(0).GetComponent<UILabel>();
						label.text = count.ToString();

						cardView.ChantCountIcon = go;

					} else {
						var go = cardView.ChantCountIcon;
						UILabel label = go.transform.GetChild(0).GetComponent<UILabel>();
						label.text = count.ToString();
						go.SetActive( true );
					}
				}));

				RegisterToMainVfx( sub );
			} else {
				var vfx = InstantVfx.Create(()=>{
					var go = cardView.ChantCountIcon;
					UILabel label = go.transform.GetChild(0).GetComponent<UILabel>();
					label.text = count.ToString();
					go.SetActive( true );
				});
				RegisterToMainVfx( vfx );
			}
		}
	}
}
