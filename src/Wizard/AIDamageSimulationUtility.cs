using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Damage modifiers of the simulation: the damage a card deals is never below 0.</summary>
	public static class AIDamageSimulationUtility
	{
		public static int CalcDamageModifier( AIVirtualField field, AIVirtualCard source, List<int> playPtn, AISituationInfo situation, int damage )
		{
			return System.Math.Max( 0, damage );
		}
	}
}
