/*
 * Splits a heal-count argument list into a count timing, an optional repeat type and the remaining
 * filters. It then asks the heal simulation for the owner's healing this turn, as a total or
 * counted at that repeat type.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// 回復量を取得するためのクラス
	/// </summary>
	public static class AIHealCountUtility
	{
		/// <summary>
		/// 指定したフィルター、下準備の種類・回数タイミング・カウントタイミングで回復量を取得する
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="field"></param>
		/// <param name="situation"></param>
		/// <param name="playPtn"></param>
		/// <param name="argList"></param>
		/// <returns></returns>
		public static int GetHealCount( AIVirtualCard owner, AIVirtualField field, AISituationInfo situation, List<int> playPtn, List<AIScriptTokenBase> argList )
		{
			// At least two tokens are required, even when only a TURN or GAME timing and one
			// filter follow.
			if ( argList.Count < 2 ) return 0;

			// The first token must be an argument token, or the cast gives null and reading
			// ArgumentType fails.
			AIScriptTokenArgType firstArg = ( argList[0] as AIScriptArgumentToken ).ArgumentType;
			AIScriptTokenArgType countType, repeatType;
			// A leading TURN or GAME is the count timing with no repeat type; otherwise the first
			// token is the repeat type and the second is the timing. For example, [X, TURN, f1]
			// leaves [f1].
			if ( firstArg == AIScriptTokenArgType.TURN || firstArg == AIScriptTokenArgType.GAME )
			{
				countType = firstArg;
				repeatType = AIScriptTokenArgType.NONE;
				argList.RemoveAt( 0 );
			}
			else
			{
				repeatType = firstArg;
				countType = ( argList[1] as AIScriptArgumentToken ).ArgumentType;
				argList.RemoveRange( 0, 2 );
			}

			// The removal and the reversal both change the caller's list in place.
			argList.Reverse();
			int healCount;
			// With no repeat type, the total of all healing is used; any repeat type asks for the
			// count at that type.
			if ( repeatType == AIScriptTokenArgType.NONE )
			{
				healCount = AIHealSimulationUtility.GetSelfTurnHealCountAll( owner, field, argList, playPtn, situation, countType );
			}
			else
			{
				healCount = AIHealSimulationUtility.GetSelfTurnHealCountAtCountType( owner, field, argList, playPtn, situation, countType, repeatType );
			}
			return healCount;
		}
	}//AIHealCountUtility
}
