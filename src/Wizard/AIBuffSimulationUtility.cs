namespace Wizard
{
	/// <summary>Buff arguments of the simulation.</summary>
	public static class AIBuffSimulationUtility
	{
		public static readonly AIScriptTokenArgType[] LEGAL_TEMP_OR_PERM_ARGUMENTS = { AIScriptTokenArgType.TEMP, AIScriptTokenArgType.PERM };
	}
}
