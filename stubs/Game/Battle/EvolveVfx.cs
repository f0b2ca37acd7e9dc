// Stand-in for the game's battle engine (not the real engine): a card evolves; nothing is drawn,
// and its view takes the card's evolved numbers.
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	public class EvolveVfx : VfxBase
	{
		private readonly BattleCardBase _card;

		public EvolveVfx(BattleCardBase card, IBattleResourceMgr resourceMgr)
		{
			_card = card;
		}

		/// <summary>Cards in play or in hand face up; others face down.</summary>
		protected virtual bool IsCardFront(BattleCardBase card)
		{
			return card.IsInplay || card.IsInHand;
		}

		public override void Play()
		{
			_card.IsEvolution = true;
			if (_card.BattleCardView != null)
			{
				_card.BattleCardView.UpdateParameterView(_card.Atk, _card.Life, _card.Cost, _card.BaseParameter.CardName, _card.IsInplay, true);
			}
			IsEnd = true;
		}
	}
}
