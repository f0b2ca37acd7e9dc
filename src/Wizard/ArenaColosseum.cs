using UnityEngine;

namespace Wizard
{
	/// <summary>The colosseum's state.</summary>
	public class ArenaColosseum : ArenaEntryDataBase
	{
		public enum eRule
		{
			Normal,
			TwoPick,
			TwoPickChaos,
			HOF,
			WindFall,
		}

		/// <summary>The stages in the order played; the values are the stage numbers shown.</summary>
		public enum eStageNo
		{
			None,
			Stage1,
			Stage2,
			FinalStage,
		}

		/// <summary>A round of the colosseum; the A and B rounds are the two groups of a stage.</summary>
		public enum eRound
		{
			Undecided,
			Round1,
			Round2A,
			Round2B,
			FinalA,
			FinalB,
			Lose,
		}

		/// <summary>True while a colosseum is held.</summary>
		public bool IsColosseumPeriod;

		public string Name = "";
		public eRule Rule;
		public Format DeckFormat = Format.Rotation;

		/// <summary>The stage held now, the player's round in it and the round the player goes to next.</summary>
		public eStageNo StageNo;
		public eRound Round;
		public eRound NextRound;

		/// <summary>True while a round is being played; false between rounds.</summary>
		public bool IsRoundPeriod;
		public bool IsLastDay;
		public string NowRoundTimeText = "";

		public bool isJoin;
		public bool IsDeckEntry;
		public bool IsDeckDeleted;
		public bool IsFreeEntry;
		public bool IsClear;
		/// <summary>True once the player has played the final round.</summary>
		public bool IsFinalRoundTry;
		public int RetryRemainingNum;

		public bool CanUseNonPossessionCard;
		public bool IsDeckMaxNumberChange;
		public int DeckMaxNumber;

		public bool IsRetry {
			get { return RetryRemainingNum > 0; }
		}

		public bool IsTwoPickRule {
			get { return Rule == eRule.TwoPick || Rule == eRule.TwoPickChaos; }
		}

		/// <summary>HOF and WindFall play decks from the server's list instead of the player's own.</summary>
		public bool IsSpecialDeckSelectRule {
			get { return Rule == eRule.HOF || Rule == eRule.WindFall; }
		}

		public eStageNo GetStageNoFromRoundId(eRound round)
		{
			switch (round) {
			case eRound.Round1:
				return eStageNo.Stage1;
			case eRound.Round2A:
			case eRound.Round2B:
				return eStageNo.Stage2;
			case eRound.FinalA:
			case eRound.FinalB:
				return eStageNo.FinalStage;
			default:
				return eStageNo.None;
			}
		}

		/// <summary>True when the player's round is in the final stage.</summary>
		public bool IsFinalRound()
		{
			return GetStageNoFromRoundId(Round) == eStageNo.FinalStage;
		}

		/// <summary>The group of an A or B round, empty for the others.</summary>
		public string GetGroupText(eRound round)
		{
			switch (round) {
			case eRound.Round2A:
			case eRound.FinalA:
				return "A";
			case eRound.Round2B:
			case eRound.FinalB:
				return "B";
			default:
				return string.Empty;
			}
		}

		/// <summary>Opens the colosseum's detail dialog with the content of detailPrefab.</summary>
		public void CreateDetailDialog(GameObject detailPrefab)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
			dialog.SetSize(DialogBase.Size.XL);
			dialog.SetTitleLabel(Name);
			dialog.SetObj(Object.Instantiate(detailPrefab));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
		}
	}
}
