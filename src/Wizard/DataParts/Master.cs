using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The master data: what the server sent and the game's own CSV configuration.</summary>
		public static MasterData Master { get; } = new MasterData();

		public partial class MasterData
		{
			public List<ClassCharacterMasterData> ClassCharacterList = new List<ClassCharacterMasterData>();
			public EmblemMgr EmblemMgr { get; } = new EmblemMgr();
			public DegreeMgr DegreeMgr { get; } = new DegreeMgr();
			public SleeveMaster SleeveMgr { get; } = new SleeveMaster();
		}
	}
}
