/*
 * Estimates how many ally followers could attack the leader after the play pattern runs, without
 * simulating the plays. It counts the qualifying cards already on the field. It then checks each
 * played hand card and each ally token its play would create. When a matching record exists, the
 * card's transformed form is used to find those tokens. Every candidate goes through the same
 * IsPlayoutAttacker test.
 */
using System.Collections.Generic;

namespace Wizard
{
	public static class AIPlayoutAttackerCountUtility
	{
		/// <summary>
		/// いったんファーストアクションプレイアウト後のリーダーにアタック可能な標的の数を返す
		/// ※ 実際にファーストアクションをプレイアウトするのではなく、ファーストアクションのフィルターで引っ掛かった場を仮想的に生み出しチェックする方法
		/// </summary>
		/// <param name="field"></param>
		/// <param name="tagOwner"></param>
		/// <param name="playPtn"></param>
		/// <param name="filters"></param>
		/// <param name="situation"></param>
		/// <returns></returns>
		public static int GetPlayoutAttackerCount( AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, List<AIScriptTokenBase> filters, AISituationInfo situation )
		{
			int count = 0;
			for ( int i = 0; i < field.AllyInplayCards.Count; i++ )
			{
				if ( IsPlayoutAttacker( field.AllyInplayCards[i], field, filters, playPtn, tagOwner, situation ) ) count += 1;
			}

			// The record is looked up once for the whole pattern; without one, each hand card is
			// used as played.
			AISinglePlayptnRecord record = field.AI.PlayPtnRecorder.FindMatchedPlayPtnRecord( playPtn, field );
			for ( int i = 0; i < playPtn.Count; i++ )
			{
				AIVirtualCard card = field.AllyHandCards[playPtn[i]];
				if ( card == null ) continue;

				if ( IsPlayoutAttacker( card, field, filters, playPtn, tagOwner, situation ) ) count++;

				AIVirtualCard tryPlayCard = card;
				PlayedCardInfo playedInfo = null;
				if ( record != null )
				{
					// Indexing by i needs the record to hold one played entry per pattern step, in
					// the same order.
					playedInfo = record.PlayedCardList[i];
					tryPlayCard = ( playedInfo.TransformCard != null ) ? playedInfo.TransformCard : card;	// プレイしてきたカード
				}

				AISituationInfo tryPlaySituation = new AISituationInfo( tryPlayCard, AIOperationType.PLAY );
				// Token ids come from the play situation of the card as played, and a play with no
				// tokens moves on to the next card.
				List<int> ids = AIPlayTokenSimulationUtility.GetAllySideTokenIdsOfPlaySituation( field, tryPlayCard, playPtn, tryPlaySituation );
				if ( ids == null || ids.Count <= 0 ) continue;

				for ( int j = 0; j < ids.Count; j++ )
				{
					// Each token id is turned into a virtual card on this field before it is
					// tested like any other candidate.
					BattleCardBase tokenBattle = field.AI.tokenManager.GetTokenFromId( ids[j], true );
					AIVirtualCard tokenCard = field.AI.ParamQuery.processToken( tokenBattle, field );
					if ( IsPlayoutAttacker( tokenCard, field, filters, playPtn, tagOwner, situation ) ) count += 1;
				}
				// The limit is checked only after a hand card's tokens are counted, so the result
				// can go past 6.
				if ( count >= 6 )break;// エディタでのフリーズを回避用、上限6枚
			}
			return count;
		}

		static bool IsPlayoutAttacker( AIVirtualCard card, AIVirtualField field, List<AIScriptTokenBase> filters, List<int> playPtn, AIVirtualCard tagOwner, AISituationInfo situation )
		{
			// A card qualifies only as a living ally unit on the field that can attack the leader
			// and passes the filters, with the ally in-play list as context.
			if ( !card.IsAlly || !card.IsOnField ) return false;
			if ( !card.IsUnit || card.IsDead || !AIVirtualAttackSimulator.IsAttackPossible( field, card.AttackLeaderSituation ) ) return false;
			if ( !AIFilteringUtility.CheckMatchTargetFiltering( card, field.AllyInplayCards, filters, playPtn, tagOwner, situation ) ) return false;

			return true;
		}
	}
}
