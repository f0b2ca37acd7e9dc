/*
 * Deals with a deck that cannot be used as chosen. A deck with no cards sends the player to the
 * deck creation page after setting the format and the edit parameters. A deck that fails IsUsable
 * gets a dialog for the reason. For a rental deck with a maintenance card, this is a close-only
 * notice. Otherwise the dialog offers an edit button, which opens a maintenance pop-up while deck
 * maintenance is active. If not, it closes the deck list and moves to deck edit through the
 * caller's action or a default scene change. Dialog titles and bodies come from a per-reason table
 * of text keys.
 */
namespace Wizard
{
	using Cute;
	using static Cute.Toolbox;
	using UnityEngine;
	using Wizard.DeckCardEdit;

	public static class InCompleteDeckDecideDialog
	{
		/// <summary>
		/// Used as the panel depth for both dialogs built here.
		/// </summary>
		const int DIALOG_PANEL_DEPTH = 100;


		public static void Create(DialogBase dialogDeckList, DeckData deck, ConventionDeckList conventionDeckList = null, bool canUseNonPossessionCard = false, System.Action<UIManager.ViewScene> unusableDeckChangeViewSceneAction = null)
		{
			if (deck.IsNoCard())
			{
				// No dialog is shown for an empty deck. The deck's format is applied to both
				// Data.CurrentFormat and the deck list, and isBattleScene tells the create page
				// whether the battle scene is current.
				bool isBattleScene = UIManager.GetInstance().GetCurrentScene() == UIManager.ViewScene.Battle;

				Data.CurrentFormat = deck.Format;
				DeckListUI.ntSetFormat(deck.Format);
				DeckCardEditUI.SetDeckEditParameter(deck, conventionDeckList);
				NtDeckCreatePage.ShowDeckCreatePage(conventionDeckList, isBattleScene);

				return;
			}

			DeckData.UnusableReason unusableReason;

			// canUseNonPossessionCard is passed to IsUsable, and the reason it returns picks the
			// dialog text. A deck that has cards and passes this check gets no dialog here.
			if (!deck.IsUsable(out unusableReason, canUseNonPossessionCard))
			{
				// 解決できない場合は、他関数でエラー表示
				CreateUnusableDeckDialog(deck, conventionDeckList, unusableReason, unusableDeckChangeViewSceneAction, dialogDeckList);

				return;
			}
		}

		//「解決方法を選べないダイアログ」
		static void CreateUnusableDeckDialog(DeckData deck, ConventionDeckList conventionDeckList, DeckData.UnusableReason unusableReason, System.Action<UIManager.ViewScene> changeViewSceneAction, DialogBase dialogDeckList)
		{
			// A rental deck with a maintenance card gets a confirmation with only a close button,
			// not the edit button built below.
			if (unusableReason == DeckData.UnusableReason.MaintenanceCard && deck.IsRentalDeck)
			{
				DialogBase dialog = UIManager.GetInstance().CreateConfirmationDialog(Data.SystemText.Get("Story_0060"), "");
				dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
				dialog.SetTitleLabel(Data.SystemText.Get("System_0022"));
				dialog.SetPanelDepth(DIALOG_PANEL_DEPTH);
				return;
			}

			(string titleText, string bodyText) = GetTextsUnusableDeckDialog(unusableReason);

			var dialogClose = UIManager.GetInstance().CreateDialogClose(false);

			dialogClose.SetTitleLabel(titleText);
			dialogClose.SetText(bodyText, false);

			dialogClose.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			dialogClose.SetButtonText(Data.SystemText.Get("Dia_DeckSelect_002_Button"), null, null, null);

			dialogClose.onPushButton1 = () =>
			{
				// Checked when the button is pressed, not when the dialog is built, so deck
				// maintenance that starts while the dialog is open still blocks editing.
				if (Data.MaintenanceCodeList.Contains(NetworkDefine.MAINTENANCE_TYPE.DECK_MAINTENANCE))
				{
					Toolbox.NetworkManager.NetworkUI.OpenEachFunctionMaintenancePopUp(2019);
				}
				else
				{
					DeckCardEditUI.SetDeckEditParameter(deck, conventionDeckList);

					dialogDeckList.CloseWithoutSelect();
					// A caller-supplied action, such as the free and rank match one that ends a
					// battle first, takes precedence. The default path also asks for the footer
					// menu texture to update.
					if (changeViewSceneAction != null)
					{
						changeViewSceneAction(UIManager.ViewScene.DeckCardEdit);
					}
					else
					{
						var changeViewSceneParam = new UIManager.ChangeViewSceneParam();
						changeViewSceneParam.IsUpdateFooterMenuTexture = true;
						UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.DeckCardEdit, changeViewSceneParam);
					}
				}
			};
			// Button 1 plays the transition sound when clicked.
			dialogClose.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;

			dialogClose.SetPanelDepth(DIALOG_PANEL_DEPTH);

		}

		/// <summary>
		/// Returns a (title, body) pair per reason, each read from system text. FormatRestrictCard
		/// and NonPossessionCard share one title key. Unknown logs an error, and Unknown and any
		/// unlisted reason return both strings as string.Empty.
		/// </summary>
		static (string, string) GetTextsUnusableDeckDialog(DeckData.UnusableReason unusableReason)
		{
			var titleText = string.Empty;
			var bodyText = string.Empty;

			switch (unusableReason)
			{

				case DeckData.UnusableReason.MaintenanceCard:
					titleText = Data.SystemText.Get("System_0022");
					bodyText = Data.SystemText.Get("System_0039");
					break;

				case DeckData.UnusableReason.FormatRestrictCard:
					titleText = Data.SystemText.Get("Dia_DeckSelect_004_Title");
					bodyText = Data.SystemText.Get("Card_0192");
					break;

				case DeckData.UnusableReason.TooLittleCards:
					titleText = Data.SystemText.Get("Dia_DeckSelect_002_Title");
					bodyText = Data.SystemText.Get("Card_0069");
					break;

				case DeckData.UnusableReason.TooMuchCards:
					titleText = Data.SystemText.Get("Dia_DeckSelect_003_Title");
					bodyText = Data.SystemText.Get("Card_0140");
					break;

				case DeckData.UnusableReason.NonPossessionCard:
					titleText = Data.SystemText.Get("Dia_DeckSelect_004_Title");
					bodyText = Data.SystemText.Get("Card_0254");
					break;

				case DeckData.UnusableReason.ShortageMainClassCards:
					titleText = Data.SystemText.Get("Dia_DeckSelect_005_Title");
					bodyText = Data.SystemText.Get("Card_0289");
					break;

				case DeckData.UnusableReason.ShortageSubClassCards:
					titleText = Data.SystemText.Get("Dia_DeckSelect_006_Title");
					bodyText = Data.SystemText.Get("Card_0290");
					break;

				case DeckData.UnusableReason.ShortageBothClassCards:
					titleText = Data.SystemText.Get("Dia_DeckSelect_007_Title");
					bodyText = Data.SystemText.Get("Card_0291");
					break;

				case DeckData.UnusableReason.Unknown:
					Debug.LogError("unknown deck unusable reason.");
					break;
			}

			return (titleText, bodyText);
		}
	}
}
