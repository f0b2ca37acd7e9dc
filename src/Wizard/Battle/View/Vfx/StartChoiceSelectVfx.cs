/*
 * Lays out the candidate cards of a choice selection face down and opens the choice UI. During
 * recovery the constructor registers nothing. Otherwise one sequence dims the screen with the
 * overlay, hides attack effects on the targets, and takes the act card's position. It then loads
 * target resources in parallel and moves each target into the choice holder. Last, a 0.3 s wait
 * before the choice UI appears runs in parallel with a SkillSelectHandCardsVfx of kind Evolve or
 * Select.
 */
using System.Collections.Generic;
using Cute;
using UnityEngine;
using System.Linq;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	public class StartChoiceSelectVfx : SequentialVfxPlayer
	{
		private IList<BattleCardBase> _targetCards;
		private BattleCardBase _actCard;
		private BattleCardBase _accelerateCard;
		
		/// <summary>
		/// 方向 
		/// </summary>
		private readonly Vector3 CARD_REVERSE_ROTATION = new Vector3( 0f, 180f, 0f );
		/// <summary>
		/// スケール
		/// </summary>
		private readonly Vector3 CHOICE_CARD_SCALE = new Vector3( 4f, 4f, 31.25f );

		/// <summary>
		/// UI表示までの時間 (iTweenの処理秒数に合わせたもの)
		/// </summary>
		public const float CHOICE_UI_TIME = 0.3f;

		public StartChoiceSelectVfx(
			BattleCardBase actCard,
			IList<BattleCardBase> list,
			SkillBase skill,
			BattleCardBase accelerateCard,
			bool isHandSelect = false,
			bool isEvolve = false)
		{
			if (BattleManagerBase.GetIns().IsRecovery) { return; }

			_targetCards = list;
			_actCard = actCard;
			_accelerateCard = accelerateCard;
			
			Register(StartSelectVfx(isHandSelect, skill, isEvolve));
		}

		private VfxBase StartSelectVfx(bool isHandSelect, SkillBase skill, bool isEvolve)
		{
			var player = SequentialVfxPlayer.Create();
			player.Register(InstantVfx.Create(() =>
			{
				BattleManagerBase.GetIns().SubUIOverLayBG.PlayForward();
			}));
			player.Register(HideNonTargetCardAttackEffects());
			var subParallel = ParallelVfxPlayer.Create();
			
			// Both values are read while the sequence is built; if the act card is inactive then,
			// that build-time position is the one used for the layout.
			bool activeSelf = _actCard.BattleCardView.GameObject.activeSelf;
			Vector3 startCardPosition = _actCard.BattleCardView.Transform.position;

			if (activeSelf)
			{
				player.Register(InstantVfx.Create(() =>
				{
					// Re-read at play time so the cards start from where the act card is when the
					// sequence reaches this point.
					startCardPosition = _actCard.BattleCardView.Transform.position;
				}));
				if (isHandSelect)
				{
					player.Register(WaitVfx.Create(0.01f));	// CostSwitchVfxとSubUILayerの処理重複してタイミングがおかしくなるのでWait
					player.Register(InstantVfx.Create(() =>
					{
						_actCard.BattleCardView.GameObject.SetActive(false);
					}));
				}
				player.Register(InstantVfx.Create(() =>
				{
					// Targets are marked with SetNotCancelCollider only when the act card was
					// active at build time.
					_actCard.SelfBattlePlayer.BattleView
						.SetNotCancelCollider(_targetCards.ToList(), true);
				}));
			}

			foreach (var card in _targetCards)
			{
				// Evolution choices load their resources and image material, then put the material
				// into slot 1 of the first renderer of every LOD level.
				if (card.IsChoiceEvolutionCard)
				{
					var loadEvoEffect = SequentialVfxPlayer.Create();
					if (!card.BattleCardView.IsLoadResorces)
					{
						loadEvoEffect.Register(card.LoadResource());
					}
					loadEvoEffect.Register(card.ResourceMgr.LoadCardImageMaterial(card.BaseParameter.CardId, true, true));
					loadEvoEffect.Register(InstantVfx.Create(() =>
					{
						var template = card.BattleCardView.CardTemplate;
						var mat = card.ResourceMgr.GetCardImageMaterial(card.BaseParameter.CardId, true, true);
						CardShaderDefine.ReplaceShader(mat);

						LOD[] lods = template.CardNormalTemp.GetComponent<LODGroup>().GetLODs();
						foreach (var lod in lods)
						{
							Material[] materials = lod.renderers[0].materials;
							materials[1] = mat;
							lod.renderers[0].materials = materials;
						}
					}));
					subParallel.Register(loadEvoEffect);
					(card as UnitBattleCard).Evolution();
					card.BattleCardView.UpdateParameterView(card.Atk, card.Life, card.Cost, card.BaseParameter.CardName, card.IsInplay, false);
				} 
				else if (!card.BattleCardView.IsLoadResorces)
				{
					subParallel.Register(card.LoadResource());
				}
			}
			// All loads registered in subParallel finish before the layout step below runs.
			player.Register(subParallel);
			player.Register(InstantVfx.Create(() =>
			{
				GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_HAND_MOVE_CENTER);

				var cardHolder = BattleManagerBase.GetIns().ChoiceCardHolder.transform;
				// For an evolve choice each card gets its own position from
				// SkillSelectHandCardsVfx.CalculatePositions; otherwise all cards start at the act
				// card's position.
				var evolvePositions = isEvolve ? SkillSelectHandCardsVfx.CalculatePositions(_targetCards.Count, isEvolveAction: true) : null;
				for (var i = 0; i < _targetCards.Count; i++)
				{
					IBattleCardView view = _targetCards[i].BattleCardView;
					// Running tweens are stopped so they cannot move a card after it has been
					// placed.
					iTween.Stop(view.CardWrapObject);
					iTween.Stop(view.GameObject);
					view.Transform.SetParent(cardHolder);
					view.GameObject.transform.position = isEvolve ? evolvePositions[i] : startCardPosition;
					// 180 degrees on Y shows the back of the card, and the wrap is scaled to
					// CHOICE_CARD_SCALE.
					view.GameObject.transform.localEulerAngles = CARD_REVERSE_ROTATION;
					view.CardWrapObject.transform.localScale = CHOICE_CARD_SCALE;
				}
			}));

			// The 0.3 s wait is CHOICE_UI_TIME; the UI is then attached to the accelerate card
			// when one was given, else to the act card.
			var uiVfx = SequentialVfxPlayer.Create(
				WaitVfx.Create(CHOICE_UI_TIME),
				InstantVfx.Create(() =>
				{
					// これより前にUpdateColliderIsNotTouchGroupが処理されるのでその後に処理する
					// コンディション表記のした更新処理をこの後に行っているので、更新の順序の問題でここで行う
					_actCard.SelfBattlePlayer.BattleView.ShowChoiceSelectUI(_accelerateCard != null ? _accelerateCard : _actCard, _targetCards, skill, isEvolve);
				}));

			var subUiVfx = ParallelVfxPlayer.Create(uiVfx);
			
			var selectCardsAction = new SkillSelectHandCardsVfx(_targetCards, isEvolve ? SkillSelectHandCardsVfx.Kind.Evolve : SkillSelectHandCardsVfx.Kind.Select);
			subUiVfx.Register(selectCardsAction);
			player.Register(subUiVfx);

			return player;
		}
		
		private VfxBase HideNonTargetCardAttackEffects()
		{
			var parallel = ParallelVfxPlayer.Create();

			// 相手の攻撃エフェクとを消す
			parallel.Register(BattleManagerBase.GetIns().BattlePlayer.BattleView.HideCardAttackEffects(_targetCards));

			// Under admin watch the BattleEnemy view also hides its attack effects on the targets.
			if (GameMgr.GetIns().IsAdminWatch)
			{
				// プレイヤーの攻撃エフェクとを消す
				parallel.Register(BattleManagerBase.GetIns().BattleEnemy.BattleView.HideCardAttackEffects(_targetCards));
			}

			return parallel;
		}
	}
}
