/*
 * Handles a deck chosen for free or rank match. An unusable deck goes to the incomplete-deck
 * dialog. A usable deck gets a confirmation dialog whose decide action saves it as the last
 * selected deck and shows the matching loading overlay. After a master reset coroutine, that
 * action moves to the rank match scene or ends the battle toward it. Every route into deck editing
 * goes through ChangeViewSceneAndSetBattleRetry, which registers SetBattleRetryForDeckCardEdit as
 * the scene-change callback so the edit screen gets IsBattleRetry.
 */
namespace Wizard
{
	using System.Collections;
	using Cute;
	using Wizard.DeckCardEdit;

	public static class FreeAndRankMatchDeckSelectConfirmDialog
	{
		public static void Create(DialogBase dialogDeckList, DeckData deck, bool isBattleEnd)
		{
			if (!deck.IsUsable())
			{
				InCompleteDeckDecideDialog.Create(dialogDeckList, deck, unusableDeckChangeViewSceneAction: ChangeViewSceneAndSetBattleRetry);

				return;
			}

			var completeDialog = CompleteDeckDecideDialog.CreateForSingleDeck(dialogDeckList, deck, true, () => DecideDeck(deck, isBattleEnd));
			// Non-rental decks get a blue button on the card list that opens deck edit for this
			// deck. Rental decks get no such button.
			completeDialog.DecisionUI.CardListCustomize = (uiCardList) =>
				{
					if (deck.IsRentalDeck)
					{
						return;
					}

					uiCardList.SetEnableBlueButton(true, Data.SystemText.Get("Card_0007"), () =>
						{
							GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
							DeckCardEditUI.SetDeckEditParameter(deck);
							ChangeViewSceneAndSetBattleRetry(UIManager.ViewScene.DeckCardEdit);
						});
				};
		}

		/// <summary>
		/// notBlack and notCollider are passed straight to the matching loading overlay.
		/// </summary>
		public static void DecideDeck(DeckData deck, bool isBattleEnd, bool notBlack = false, bool notCollider = false)
		{
			DeckListUtility.DataMgrSaveLastSelectDeckData(deck);
			ToolboxGame.UIManager.createInSceneLoadingMatching(notBlack, notCollider);
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
			UIManager.GetInstance().StartCoroutine(ChangeMatchingScene(isBattleEnd));
		}

		static IEnumerator ChangeMatchingScene(bool isBattleEnd)
		{
			// Waits for the master reset coroutine to finish before logging or changing scenes.
			yield return UIManager.GetInstance().StartCoroutine(MasterResetMonthTask.MasterReset());

			LocalLog.AccumulateTraceLog("deckSelectEndRankMatch");

			if (isBattleEnd)
			{
				// During MainPhase only a trace log is written and no scene change starts here. In
				// any other phase, the battle ends toward RankMatch.
				if(BattleManagerBase.GetIns().GetCurrentPhase() is Battle.Phase.MainPhase)
				{
					LocalLog.AccumulateTraceLog("Move Matching From deckSelectEnd");
				}
				else
				{
					GameMgr.GetIns().GetBattleCtrl().BattleEnd(
						UIManager.ViewScene.RankMatch,
						null,
						null,
						null);
				}
			}
			else
			{
				UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.RankMatch, null, null);
			}
		}


		static void ChangeViewSceneAndSetBattleRetry(UIManager.ViewScene viewScene)
		{
			// Inside the battle scene the change goes through BattleEnd, elsewhere through
			// ChangeViewScene. Both paths pass SetBattleRetryForDeckCardEdit to run on the change.
			if (UIManager.GetInstance().IsCurrentScene(UIManager.ViewScene.Battle))
			{
				GameMgr.GetIns().GetBattleCtrl().BattleEnd(viewScene, SetBattleRetryForDeckCardEdit, null);
			}
			else
			{
				var param = new UIManager.ChangeViewSceneParam();
				param.OnChange = SetBattleRetryForDeckCardEdit;

				UIManager.GetInstance().ChangeViewScene(viewScene, param);
			}
		}

		public static void SetBattleRetryForDeckCardEdit()
		{
			var ui = UIManager.GetInstance();

			// The flag is set only if DeckCardEdit is the current scene when this callback runs.
			// The cast expects that scene's UI base to be a DeckCardEditUI.
			if (ui.IsCurrentScene(UIManager.ViewScene.DeckCardEdit))
			{
				(ui.GetUiBaseOfCurrentScene() as DeckCardEditUI).IsBattleRetry = true;
			}
		}
	}
}
