/*
 * Counts draws for the AI's script arguments from two sources. One is a recorded play pattern of
 * the hand cards played before the tag owner; the other is the field's running draw counters for
 * the turn or the game. GetDrawCount uses one source when range is PLAYPTN or PLAYED, and adds
 * both for any other range.
 */
using System.Collections.Generic;
using System;

namespace Wizard
{
	public static class AIDrawCountUtility
	{

		// 引数分析部分
		public static int GetDrawCount( AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AIScriptTokenArgType period, AIScriptTokenArgType range )
		{
			int count = 0;
			switch ( range )
			{
				case AIScriptTokenArgType.PLAYPTN:
					count += GetDrawCountOfPlayptn( owner, field, playPtn );
					break;
				case AIScriptTokenArgType.PLAYED:
					count += GetDrawCountOfPlayed( period, field );
					break;
				default:
					count += GetDrawCountOfPlayptn( owner, field, playPtn );
					count += GetDrawCountOfPlayed( period, field );
					break;
			}
			return count;
		}

		/// <summary>
		/// 指定したプレイ順でのドロー数を返す
		/// タグのあるカードは必ずドローするなら break を入れて条件内に入れないようにする
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="field"></param>
		/// <param name="playPtn"></param>
		/// <returns></returns>
		static int GetDrawCountOfPlayptn( AIVirtualCard owner, AIVirtualField field, List<int> playPtn )
		{
			if ( playPtn == null || playPtn.Count <= 0 ) return 0;

			List<int> notSelf = null;
			for ( int i = 0; i < playPtn.Count; i++ )
			{
				int ptn = playPtn[i];
				if ( field.AllyHandCards[ptn].IsSameCard( owner ) )
				{
					// Only pattern entries before the owner are kept; for example, pattern [3,1,4]
					// with the owner at hand index 1 keeps just [3].
					break;// 自分は除外する
				}
				else
				{
					notSelf = AIParamQuery.AddElementToList( ptn, notSelf, false );
				}
			}
			// If the owner comes first in the pattern, there are no earlier plays, so no draws are
			// counted.
			if ( notSelf == null || notSelf.Count <= 0 ) return 0;

			// Draws are read from the stored record matching that prefix, and a missing record
			// counts as 0.
			AISinglePlayptnRecord record = field.AI.PlayPtnRecorder.FindMatchedPlayPtnRecord( notSelf, field );
			return ( record == null ) ? 0 : record.TotalDrawCount;
		}

		/// <summary>
		/// 指定したカードプレイの際の累計ドロー数を返す
		/// </summary>
		/// <param name="period"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		static int GetDrawCountOfPlayed( AIScriptTokenArgType period, AIVirtualField field )
		{
			// Draws already simulated on this virtual field are added to the counter for the
			// chosen period.
			int count = field.VirtualDrawCount;
			switch ( period )
			{
				case AIScriptTokenArgType.TURN:
					count += field.TurnDrawCount;
					break;
				case AIScriptTokenArgType.GAME:
					count += field.GameDrawCount;
					break;
				default:
					// Any period other than TURN or GAME returns 0, even when virtual draws exist.
					return 0;
			}
			return count;
		}
	}
}
