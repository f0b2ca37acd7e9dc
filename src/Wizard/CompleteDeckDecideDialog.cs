/*
 * Builds a deck decision dialog that hosts a copy of the DeckDecisionUI prefab. It has two forms:
 * a single-deck form with a confirm button and a card-list button, and a multi-deck form with a
 * text body, a confirm button and a cancel button. Each factory method calls the private
 * constructor, which creates the dialog and the UI. It then runs the matching initializer to wire
 * the buttons, so Dialog and DecisionUI always exist before an initializer uses them. Callers get
 * the instance back and can customize DecisionUI further, for example through CardListCustomize.
 */
namespace Wizard
{
	using Cute;
	using static Cute.Toolbox;
	using System;
	using UnityEngine;

	public class CompleteDeckDecideDialog
	{
		const string DECK_DECISION_PATH = "UI/DeckList/DeckDecision";

		const int DECK_SELECT_DIALOG_PANEL_DEPTH = 15;

		public DialogBase Dialog { get; private set; }

		public DeckDecisionUI DecisionUI { get; private set; }


		#region factory method

		/// <summary>
		/// conventionDeckList is passed on to DecisionUI.SetDeckData together with the deck.
		/// </summary>
		public static CompleteDeckDecideDialog CreateForSingleDeck(DialogBase dialogDeckList, DeckData deck, bool showSimpleStageOption, System.Action onDecide, ConventionDeckList conventionDeckList = null)
		{
			var dialog = new CompleteDeckDecideDialog(showSimpleStageOption);

			dialog.InitializeForSingleDeck(dialogDeckList, deck, onDecide, conventionDeckList);

			return dialog;
		}

		public static CompleteDeckDecideDialog CreateForMultiDeck(DialogBase dialogDeckList, string textBody, bool showSimpleStageOption, Action onDecide, Action onCancel)
		{
			var dialog = new CompleteDeckDecideDialog(showSimpleStageOption);

			dialog.InitializeForMultiDeck(dialogDeckList, textBody, onDecide, onCancel);

			return dialog;
		}
		#endregion


		#region initializer

		/// <summary>
		/// Private, so instances of this class come only from the two factory methods.
		/// </summary>
		CompleteDeckDecideDialog(bool showSimpleStageOption)
		{
			CreateDialogBase(showSimpleStageOption);
		}

		void CreateDialogBase(bool showSimpleStageOption)
		{
			Dialog = UIManager.GetInstance().CreateDialogClose(false);
			Dialog.SetTitleLabel(Data.SystemText.Get("Dia_DeckSelect_001_Title"));
			Dialog.SetPanelDepth(DECK_SELECT_DIALOG_PANEL_DEPTH, false);

			// Instantiates a copy of the loaded prefab. It must exist before either initializer
			// runs, because they call SetDeckData or SetText on it.
			DecisionUI = UnityEngine.Object.Instantiate(Toolbox.ResourcesManager.LoadObject<DeckDecisionUI>(DECK_DECISION_PATH));
			DecisionUI.IsShowSimpleStageOption = showSimpleStageOption;
			Dialog.SetObj(DecisionUI.gameObject);
		}

		void InitializeForSingleDeck(DialogBase dialogDeckList, DeckData deck, System.Action onDecide, ConventionDeckList conventionDeckList = null)
		{
			Dialog.SetButtonText(Data.SystemText.Get("Common_0004"), Data.SystemText.Get("Card_0083"), null, null);
			Dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_GrayBtn);
			// Button 1 has no automatic click sound. In this form, any sound on deciding is left
			// to onDecide.
			Dialog.ClickSe_Btn1 = Se.TYPE.NONE;

			DecisionUI.SetDeckData(deck, conventionDeckList);

			DecisionUI.DeckName = deck.GetDeckName();

			Dialog.onPushButton2 = DecisionUI.OnClickCreateCardList;
			Dialog.ClickSe_Btn2 = Se.TYPE.SYS_BTN_DECIDE;
			// Keeps the dialog open when button 2 shows the card list.
			Dialog.isNotCloseWindowButton2 = true;

			Dialog.onPushButton1 = () =>
			{
				// Disabling button 1 first stops a second press from running onDecide again.
				Dialog.button1.isEnabled = false;
				// dialogDeckList may be null in this form. When present, it is closed without a
				// selection before onDecide runs.
				if (null != dialogDeckList)
				{
					dialogDeckList.CloseWithoutSelect();
				}
				onDecide.Call();
			};
		}

		void InitializeForMultiDeck(DialogBase dialogDeckList, string textBody, System.Action onDecide, System.Action onCancel)
		{
			Dialog.SetButtonText(Data.SystemText.Get("Common_0004"), null, null, null);
			Dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			Dialog.ClickSe_Btn1 = Se.TYPE.NONE;

			DecisionUI.SetText(textBody);

			// Here dialogDeckList must be non-null, and the handler plays the decide sound itself
			// because ClickSe_Btn1 is NONE.
			Dialog.onPushButton1 = () =>
			{
				Dialog.button1.isEnabled = false;
				dialogDeckList.CloseWithoutSelect();
				GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
				onDecide();
			};
			Dialog.onPushButton2 = () =>
			{
				onCancel();
			};
			// Both the cancel button and closing without a selection call onCancel, so the caller
			// sees a single cancel path.
			Dialog.onCloseWithoutSelect = () =>
			{
				onCancel();
			};
		}
		#endregion
	}
}
