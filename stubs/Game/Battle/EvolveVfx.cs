// Stand-in for the game's battle engine (not the real engine): a card evolves; nothing is drawn,
// the view shows whether the card was turned face up, and its view takes the card's evolved numbers.
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
	public class EvolveVfx : VfxBase
	{
		private readonly BattleCardBase _card;

		/// <summary>Whether the evolved card was shown face up.</summary>
		public bool IsShownFront { get; private set; }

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
			IsShownFront = IsCardFront(_card);
			if (_card.BattleCardView != null)
			{
				_card.BattleCardView.UpdateParameterView(_card.Atk, _card.Life, _card.Cost, _card.BaseParameter.CardName, _card.IsInplay, true);
			}
			IsEnd = true;
		}
	}
}
