/*
 * Applies attackable-count changes in simulation, either to a whole card list or to the targets
 * the situation holds in one slot, skipping independent or dead cards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    //攻撃可能回数を変化させるスキルをシミュレーション上で処理するためのクラス
    public class AIAttackableCountSimulationUtility : MonoBehaviour
    {
		#region AttackableCount
		
		/// <summary>
		/// A null or empty list does nothing, and independent or dead cards keep their attackable
		/// count.
		/// </summary>
		public static void ExecuteChangeAttackableCountAll(List<AIVirtualCard> candidates, int attackableCount)
		{
			if (candidates == null || candidates.Count <= 0){ return; }

			for (int i = 0; i < candidates.Count; i++)
			{
				var current = candidates[i];
				//多重の参照で死んでない判定が回帰した網羅。
				if (current.IsIndependent || current.IsDead) { continue; }
				
				current.GiveAttackableCount(attackableCount);
			}
		}
		
		//スクリプト効果による付与
		public static void ExecuteChangeAttackableCountTargetSelect(int attackableCount, AIScriptTokenArgType whichTarget, AISituationInfo situation)
		{	
			// A null situation, or a slot with no targets, changes nothing. Otherwise the slot's
			// targets go through the same skip rules as the list version.
			if (situation == null) { return; }

			var target = situation.GetSituationTarget(whichTarget);
			if (target == null || !target.HasTarget) { return; }

			ExecuteChangeAttackableCountAll(target.Targets, attackableCount);
		}
		#endregion
	}
}
