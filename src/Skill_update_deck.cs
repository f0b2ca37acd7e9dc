/*
 * Rewrites a deck with token cards made by CreateTokenCard: change replaces each in-deck target in
 * place, and any other update_type appends the listed tokens repeat_count times to the chosen
 * player's deck. In both cases the chosen player's deck-change event then fires with the earlier
 * deck size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 山札を書き換える。update_type=change: 対象の山札のカードをtoken_idのカードに変える。
/// それ以外(add): token_id(":"区切り)のカードをrepeat_count回(既定1回)山札に加える。target=opponentなら相手の山札
/// </summary>
public class Skill_update_deck : SkillBase
{
    public const string OPTION_UPDATE_CHANGE = "change";

    /// <summary>
    /// The three fields are read once in the constructor and do not follow later option changes.
    /// </summary>
    protected readonly string _updateType;
    protected readonly bool _isUsingTargetCards;
    protected readonly bool _isReferenceOpponentCard;

    /// <summary>
    /// セレクトで選んだカードを対象にするか
    /// </summary>
    public bool IsTargetChoiceSelectSkill { get { return ApplyingTargetFilter is SkillTargetChosenCardsFilter; } }

    public Skill_update_deck(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
        // Any value other than "change" takes the append path.
        _updateType = OptionValue.GetString(SkillFilterCreator.ContentKeyword.update_type, "add");
        // True whenever a target filter is set.
        _isUsingTargetCards = ApplyingTargetFilter != null;
        _isReferenceOpponentCard = OptionValue.GetOption(SkillFilterCreator.ContentKeyword.target) == "opponent";
    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Every ':' piece goes to int.Parse, so each piece, including the one from a missing
        // option, must be a number.
        var tokenIds = OptionValue.GetString(SkillFilterCreator.ContentKeyword.token_id, "").Split(':').Select(int.Parse).ToList();
        // The default -1 is passed to CreateTokenCard as it stands; the append loop treats -1 and
        // 0 as one round.
        var repeatCount = OptionValue.GetInt(SkillFilterCreator.ContentKeyword.repeat_count, -1);
        var targetPlayer = _isReferenceOpponentCard ? SkillPrm.opponentBattlePlayer : SkillPrm.selfBattlePlayer;
        // The deck size before the change is kept for the change event.
        var beforeDeckCardCount = targetPlayer.DeckCardList.Count;

        if (_updateType == OPTION_UPDATE_CHANGE)
        {
            // 対象の山札のカードを1枚ずつ変える
            var targets = parameter.targetCards.Where(c => c.IsInDeck).ToList();
            for (int i = 0; i < targets.Count; i++)
            {
                var deck = targets[i].SelfBattlePlayer.DeckCardList;
                // Targets beyond the token list reuse its last id: ids [10, 20] with three targets
                // give 10, 20, 20.
                var tokenId = tokenIds[Math.Min(i, tokenIds.Count - 1)];
                // The new card takes the old one's position in its own player's deck, which may
                // not be the deck of targetPlayer.
                deck[deck.IndexOf(targets[i])] = CreateTokenCard(parameter, tokenId, repeatCount, i, targets[i].SelfBattlePlayer);
            }
        }
        else
        {
            // With repeat_count 2 and ids [10, 20], the deck gets 10, 20, 10, 20 at its end.
            for (int repeat = 0; repeat < Math.Max(repeatCount, 1); repeat++)
            {
                for (int i = 0; i < tokenIds.Count; i++)
                {
                    targetPlayer.DeckCardList.Add(CreateTokenCard(parameter, tokenIds[i], repeatCount, i, targetPlayer));
                }
            }
        }
        // This fires on the change path too, even though the deck size stays the same, and only
        // for targetPlayer.
        targetPlayer.CallOnChangeDeckAfterEvent(beforeDeckCardCount, parameter.skillProcessor, new List<BattleCardBase>());
        return NullVfxWithLoading.GetInstance();
    }

    /// <summary>
    /// 山札に入れるカードを作る
    /// </summary>
    protected virtual BattleCardBase CreateTokenCard(CallParameter parameter, int tokenId, int repeatCount, int tokenIdIndex, BattlePlayerBase targetPlayer)
    {
        // The base version creates the card through the player it goes to, ignoring the other
        // arguments.
        return targetPlayer.CreateNextIndexCard(tokenId);
    }
}
