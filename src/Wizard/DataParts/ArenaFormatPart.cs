using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		public static CrossoverInfo Crossover { get; } = new CrossoverInfo();

		/// <summary>The parts of the game the server has closed for maintenance.</summary>
		public static List<NetworkDefine.MAINTENANCE_TYPE> MaintenanceCodeList { get; } = new List<NetworkDefine.MAINTENANCE_TYPE>();
	}
}
