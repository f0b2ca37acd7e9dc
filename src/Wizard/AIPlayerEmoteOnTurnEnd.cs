/*
 * Reads which side's turn end should show an emote and which emote id to use, then reports that id
 * only when the current turn matches the side.
 */
using System;

namespace Wizard
{
	public class AIPlayerEmoteOnTurnEnd : AIScriptArgumentExpressions
	{
		public AIScriptTokenArgType Side { get; private set; }
		public int EmoteId { get; private set; }

		private const int SIDE_INDEX = 0;
		private const int EMOTE_ID_INDEX = 1;

		public AIPlayerEmoteOnTurnEnd(string text) : base(text)
		{
		}

		protected override void InitExpressions(string text)
		{
			base.InitExpressions(text);

			// Fewer than two expressions leave Side and EmoteId at their defaults.
			if(_exprList.Count <= 1)
			{
				return;
			}

			AIPolishConvertedExpression sideExpression = _exprList[SIDE_INDEX];
			Side = AIScriptTokenArgType.NONE;
			// Side is accepted only from a leading argument token of ALLY, OPPONENT or BOTH.
			if(sideExpression.TokenList != null && sideExpression.TokenList.Count > 0)
			{
				AIScriptTokenBase token = sideExpression.TokenList[0];
				if(token is AIScriptArgumentToken)
				{
					AIScriptTokenArgType tokenArgumentType = ((AIScriptArgumentToken) token).ArgumentType;
					if( tokenArgumentType == AIScriptTokenArgType.ALLY
						|| tokenArgumentType == AIScriptTokenArgType.OPPONENT
						|| tokenArgumentType == AIScriptTokenArgType.BOTH)
					{
						Side = tokenArgumentType;
					}
				}
			}
			// NOTE: 条件が間違っていた場合は自分のターンのみ発動するようにしておく
			if(Side == AIScriptTokenArgType.NONE)
			{
				Side = AIScriptTokenArgType.ALLY;
			}

			AIPolishConvertedExpression emoteIdExpression = _exprList[EMOTE_ID_INDEX];
			if(emoteIdExpression.TokenList != null && emoteIdExpression.TokenList.Count > 0)
			{
				AIScriptTokenBase token = emoteIdExpression.TokenList[0];
				// The first token's value is cast to int; an empty second expression leaves
				// EmoteId at 0.
				EmoteId = (int)token.Value;
			}
		}

		public int GetEmoteIdIfSideIsCorrect(bool isOwnerTurn)
		{
			// Example: with Side OPPONENT, a non-owner turn returns EmoteId and an owner turn
			// returns -1; BOTH returns it on either turn.
			bool isActivateSide =  (Side == AIScriptTokenArgType.BOTH || (isOwnerTurn && Side == AIScriptTokenArgType.ALLY) || (!isOwnerTurn && Side == AIScriptTokenArgType.OPPONENT));
			
			if(isActivateSide)
			{
				return EmoteId;
			}
			else
			{
				return -1;
			}
		}
	}
}
