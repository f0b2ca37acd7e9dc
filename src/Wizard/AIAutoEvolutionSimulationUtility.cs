using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Evolution by a skill in the simulation: an evolved follower gets +2/+2.</summary>
	public static class AIAutoEvolutionSimulationUtility
	{
		public const int EVOLVE_BUFF = 2;

		/// <summary>ALL_SELECT evolves every target; another select type the first one not evolved yet.</summary>
		public static void AutoEvolution( AIVirtualField field, List<AIVirtualCard> targets, List<int> playPtn, AISituationInfo situation, AIScriptTokenArgType selectType )
		{
			foreach( var target in targets )
			{
				if( target.IsEvolution ) continue;
				AutoEvolveSingle( target, field, situation );
				if( selectType != AIScriptTokenArgType.ALL_SELECT ) return;
			}
		}

		public static void AutoEvolveSingle( AIVirtualCard target, AIVirtualField field, AISituationInfo situation )
		{
			if( target.IsDead || target.IsEvolution || !target.IsUnit ) return;
			target.IsEvolution = true;
			target.Attack += EVOLVE_BUFF;
			target.Life += EVOLVE_BUFF;
			target.MaxLife += EVOLVE_BUFF;
		}
	}
}
