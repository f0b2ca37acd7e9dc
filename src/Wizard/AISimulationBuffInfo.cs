namespace Wizard
{
	/// <summary>Buff amounts given to one card in a simulation; Temp ones end with the turn.</summary>
	public class AISimulationBuffInfo
	{
		public int TotalAttackBuff;
		public int TotalLifeBuff;
		public int TempAttackBuff;
		public int TempLifeBuff;

		public AISimulationBuffInfo() { }

		public AISimulationBuffInfo( int tempAttackBuff, int tempLifeBuff, int totalAttackBuff, int totalLifeBuff )
		{
			TempAttackBuff = tempAttackBuff;
			TempLifeBuff = tempLifeBuff;
			TotalAttackBuff = totalAttackBuff;
			TotalLifeBuff = totalLifeBuff;
		}
	}
}
