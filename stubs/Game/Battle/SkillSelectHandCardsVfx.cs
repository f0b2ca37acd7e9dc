// Stand-in for the game's battle engine (not the real engine): lays choice cards out in a row; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	public class SkillSelectHandCardsVfx : VfxBase
	{
		public enum Kind
		{
			Select,
			Evolve,
		}

		private const float CARD_SPACE = 1.5f;

		private readonly IList<BattleCardBase> _cards;

		public SkillSelectHandCardsVfx(IList<BattleCardBase> cards, Kind kind)
		{
			_cards = cards;
		}

		/// <summary>Places for count cards, centred on the screen.</summary>
		public static Vector3[] CalculatePositions(int count, bool isEvolveAction = false)
		{
			var positions = new Vector3[count];
			for (int i = 0; i < count; i++)
			{
				positions[i] = new Vector3((i - (count - 1) * 0.5f) * CARD_SPACE, 0f, 0f);
			}
			return positions;
		}

		public override void Play()
		{
			var positions = CalculatePositions(_cards.Count);
			for (int i = 0; i < _cards.Count; i++)
			{
				_cards[i].BattleCardView.Transform.localPosition = positions[i];
			}
			IsEnd = true;
		}
	}
}
