// Stands in for the battle's token source (EnemyAI.tokenManager): the token cards the battle
// makes from the card master, kept by card id for each side.
using System.Collections.Generic;

namespace Wizard
{
    public class BattleTokenManager
    {
        private readonly Dictionary<(int, bool), BattleCardBase> _tokens = new Dictionary<(int, bool), BattleCardBase>();

        /// <summary>Registers the card the battle makes for a token id on a side.</summary>
        public void Register(BattleCardBase card, bool isAlly)
        {
            _tokens[(card.CardId, isAlly)] = card;
        }

        /// <summary>Registers the battle card of a virtual card (a played card that acts as another) as a token.</summary>
        public void AddTokenFromCard(AIVirtualCard card, bool isAlly)
        {
            Register(card.BaseCard, isAlly);
        }

        /// <summary>Registers the card the battle makes for a card id on a side, unless there is one.</summary>
        public void AddTokenFromId(int id, bool isAlly, bool isForce)
        {
            if (isForce || GetTokenFromId(id, isAlly) == null) Register(new BattleCardBase { CardId = id }, isAlly);
        }

        public BattleCardBase GetTokenFromId(int id, bool isAlly)
        {
            BattleCardBase card;
            return _tokens.TryGetValue((id, isAlly), out card) ? card : null;
        }
    }
}
