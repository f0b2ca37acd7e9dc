// Stand-in for the game's battle UI (not the real UI): the dialog that asks before a follower evolves.
using UnityEngine;

namespace Wizard.Battle.UI
{
	public class EvolutionConfirmation
	{
		public class Dialog
		{
			public System.Action onPushButton1;
		}

		public EvolutionConfirmation(Transform parent)
		{
		}

		/// <summary>The dialog shown last; null before any.</summary>
		public Dialog Shown { get; private set; }

		public Dialog Show(BattlePlayerBase player)
		{
			Shown = new Dialog();
			return Shown;
		}
	}
}
