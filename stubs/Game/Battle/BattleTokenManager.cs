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
            if (isForce || GetTokenFromId(id, isAlly) == null) Register(MakeToken(id, CardMaster.GetInstanceForBattle().GetCardParameterFromId(id)), isAlly);
        }

        /// <summary>The token kept for the id on the side; one the card master holds is made and kept when first asked for; null for an unknown id.</summary>
        public BattleCardBase GetTokenFromId(int id, bool isAlly)
        {
            BattleCardBase card;
            if (_tokens.TryGetValue((id, isAlly), out card)) return card;
            var param = CardMaster.GetInstanceForBattle().GetCardParameterFromId(id);
            if (param == null) return null;
            card = MakeToken(id, param);
            Register(card, isAlly);
            return card;
        }

        /// <summary>A card of no player with the master's numbers, kind and tribes (a blank card for an id the master lacks).</summary>
        private static BattleCardBase MakeToken(int id, CardParameter param)
        {
            var card = new BattleCardBase { CardId = id };
            if (param == null) return card;
            card.Atk = param.Atk;
            card.Life = param.Life;
            card.Cost = param.Cost;
            card.BaseParameter.CharType = param.CharType;
            card.BaseParameter.Tribes = param.Tribes;
            return card;
        }
    }
}
