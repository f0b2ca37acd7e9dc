using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The master data the server sent.</summary>
		public static partial class Master
		{
			public static List<ClassCharacterMasterData> ClassCharacterList = new List<ClassCharacterMasterData>();
		}
	}
}
