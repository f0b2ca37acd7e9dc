using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		public static partial class Master
		{
			/// <summary>AI tag masters: shared rows, then one list per AI deck key.</summary>
			public static List<AICardDataAsset> AIAllyCommonDataList = new List<AICardDataAsset>();
			public static List<AICardDataAsset> AICommonDataList = new List<AICardDataAsset>();
			public static List<AICardDataAsset> AIBasicDataList = new List<AICardDataAsset>();
			public static Dictionary<string, List<AICardDataAsset>> AIDeckDic = new Dictionary<string, List<AICardDataAsset>>();
		}
	}
}
