namespace Wizard
{
	/// <summary>Buff amounts given to one card in a simulation; Temp ones end with the turn.</summary>
	public class AISimulationBuffInfo
	{
		public int TotalAttackBuff;
		public int TotalLifeBuff;
		public int TempAttackBuff;
		public int TempLifeBuff;
	}
}
