using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		public partial class MasterData
		{
			/// <summary>AI tag masters: shared rows, then one list per AI deck key.</summary>
			public List<AICardDataAsset> AIAllyCommonDataList = new List<AICardDataAsset>();
			public List<AICardDataAsset> AICommonDataList = new List<AICardDataAsset>();
			public List<AICardDataAsset> AIBasicDataList = new List<AICardDataAsset>();
			public Dictionary<string, List<AICardDataAsset>> AIDeckDic = new Dictionary<string, List<AICardDataAsset>>();
		}
	}
}
