using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Discards of the simulation.</summary>
	public static class AIDiscardUtility
	{
		/// <summary>True when the attacker's AttackDiscard tags hold while the play pattern still plays hand cards (the discard would take one of them).</summary>
		public static bool CheckAttackDiscardTargetInPlayPtn( AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			if( playPtn == null || playPtn.Count <= 0 ) return false;
			return situation.Actor.GetPassedOtherTags( AIPlayTagType.AttackDiscard, playPtn, situation ).Count > 0;
		}
	}
}
