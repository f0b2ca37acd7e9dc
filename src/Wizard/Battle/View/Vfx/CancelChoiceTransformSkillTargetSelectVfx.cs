/*
 * Cancels a choice target selection made through a transform block. The constructor acts at once:
 * it pulls the transform card out of the play-queue view and moves the act card, with its wrap
 * hidden, to the transform card's position. It then queues a timed sequence. First, touch is
 * blocked while the transform card, now parented under the act card in the hand, turns face down
 * over 0.1 s. After a matching wait, the act card's wrap turns face up over 0.2 s while the
 * transform card is hidden and returned to the choice holder. A last step lifts the touch block
 * through the same CanNotTouchCardVfx instance and recomputes hand playability.
 */
using Cute;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	public class CancelChoiceTransformSkillTargetSelectVfx : SequentialVfxPlayer
	{
		/// <summary>
		/// 方向 
		/// </summary>
		private readonly Vector3 CARD_REVERSE_Y = new Vector3( 0f, 180f, 0f );
		/// <summary>
		/// カードが裏面になるまでにかかる時間
		/// </summary>
		private readonly float TRANSFORM_CARD_FACE_DOWN_TIME = 0.1f;
		/// <summary>
		/// カードが表面になるまでにかかる時間
		/// </summary>
		private readonly float ACT_CARD_FACE_UP_TIME = 0.2f;

		public CancelChoiceTransformSkillTargetSelectVfx(BattleCardBase actCard, BattleCardBase transformCard )
		{
			BattlePlayer player = actCard.SelfBattlePlayer;
			// These steps run in the constructor, not when the sequence plays, so the act card is
			// already in place before any queued step starts.
			player.BattleView.PlayQueueView.ForceRemoveCardFromView(transformCard.BattleCardView);

            // すでにブロックの選択があらかた終わっているので明示的にアクティヴにしておく
            actCard.BattleCardView.GameObject.SetActive(true);
            // The wrap stays hidden until RotateAndSwitchTransformToAct shows it turned to 180
            // degrees, so the act card's face is not seen before its flip.
            actCard.BattleCardView.CardWrapObject.SetActive(false);
            actCard.BattleCardView.GameObject.transform.position = transformCard.BattleCardView.GameObject.transform.position;


			// 変身ブロックの方向転換、アクションブロックの変身処理
			RegisterCancelVfx( actCard, transformCard );
		}

		/// <summary>
		/// 処理登録
		/// </summary>
		private void RegisterCancelVfx( BattleCardBase actCard, BattleCardBase transformCard )
		{
			BattlePlayer battlePlayer = BattleManagerBase.GetIns().BattlePlayer;
			// This one instance is shared by the first and last steps; End(false) in the last step
			// releases the block that the first step registered.
			var canNotTouchVfx = new CanNotTouchCardVfx( true, false );

			Register(ParallelVfxPlayer.Create(
				InstantVfx.Create(() => {
					// タッチできないように
					BattleManagerBase.GetIns().VfxMgr.RegisterImmediateVfx<CanNotTouchCardVfx>( canNotTouchVfx );
				}),
				// カードの向きを戻す
				RotateTransformCardToHand( actCard, transformCard )
			));
			// カードが裏面になるまで待つ
			Register( WaitVfx.Create( TRANSFORM_CARD_FACE_DOWN_TIME ) );
			// 変身対象と変身ブロックを取り替える
			Register( RotateAndSwitchTransformToAct( actCard, transformCard ) );
			// カードの向きが戻るまで待つ
			Register( WaitVfx.Create( ACT_CARD_FACE_UP_TIME ) );

			// カードタッチ可能にする
			Register( InstantVfx.Create(() => {
				// タッチ可能にする
				canNotTouchVfx.End(false);
				// コスト計算
				battlePlayer.UpdateHandCardsPlayability(false);
			}));
		}

		/// <summary>
		/// 変身ブロックの向き戻し
		/// </summary>
		/// <param name="transformCard">変身ブロック</param>
		private VfxBase RotateTransformCardToHand( BattleCardBase actCard, BattleCardBase transformCard )
		{
			return InstantVfx.Create(() => {
				GameObject actCardObj = actCard.BattleCardView.GameObject;
				IBattlePlayerView playerView = actCard.SelfBattlePlayer.BattleView;
				// The act card is switched off while it is reparented into the hand deck and moved
				// to the UI layer, then switched back on.
				actCardObj.SetActive(false);
				actCardObj.transform.SetParent(playerView.HandDeck.transform);
				MotionUtils.SetLayerAll(actCardObj, (int)Layer.UI);
				actCardObj.SetActive(true);

				// 変身ブロック取得
				GameObject transformCardObj = transformCard.BattleCardView.GameObject;
				// Parenting the transform card under the act card makes it follow the act card in
				// the hand while it rotates.
				transformCardObj.transform.SetParent(actCard.BattleCardView.GameObject.transform);
				transformCardObj.SetActive(true);
				// 変身ブロック分のスペースを戻す
				playerView.HandView.UnhideCardFromView(actCard.BattleCardView);
				
				// A local rotation to -180 on Y turns the card away from the viewer over
				// TRANSFORM_CARD_FACE_DOWN_TIME, the same time the following WaitVfx waits.
				iTween.RotateTo(transformCardObj, iTween.Hash(
					"rotation", -CARD_REVERSE_Y,
					"time", TRANSFORM_CARD_FACE_DOWN_TIME,
					"islocal", true,
					"easetype", iTween.EaseType.easeInOutQuad 
				));
			} );
		}

		/// <summary>
		/// アクションブロック、変身ブロックの反転
		/// </summary>
		/// <param name="actCard">アクションブロック</param>
		/// <param name="transformCard">変身ブロック</param>
		private VfxBase RotateAndSwitchTransformToAct( BattleCardBase actCard, BattleCardBase transformCard )
		{
			return InstantVfx.Create(() => {
				// アクションブロックの向きを、元の向きに戻すアニメーション
				GameObject actCardobj = actCard.BattleCardView.CardWrapObject;
				// The wrap is snapped to 180 degrees first, so the tween to zero shows a face-up
				// flip; any running rotate tween is stopped so it cannot override this one.
				actCardobj.transform.eulerAngles = CARD_REVERSE_Y;
				actCardobj.SetActive(true);
				iTween.Stop(actCardobj, "rotate");
				iTween.RotateTo(actCardobj, iTween.Hash(
					"rotation", Vector3.zero,
					"time", ACT_CARD_FACE_UP_TIME,
					"islocal", true,
					"easetype", iTween.EaseType.easeInOutQuad)
				);

				// 変身ブロックの非表示
				GameObject go = transformCard.BattleCardView.GameObject;

				// Tweens on the transform card and its wrap are stopped before hiding, so none
				// keeps moving it afterwards; the wrap is reactivated so the card is whole when
				// shown again.
				iTween.Stop(go);
				iTween.Stop(transformCard.BattleCardView.CardWrapObject);
				go.SetActive(false);
				transformCard.BattleCardView.CardWrapObject.SetActive(true);

				// ちゃんと親を戻しておかないと2枚目以降の変身ブロック処理において hand からのプレイ履歴記録がうまくなされない
				go.transform.SetParent(BattleManagerBase.GetIns().ChoiceCardHolder.transform);
			});
		}
	}
}
