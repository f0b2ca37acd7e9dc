using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The master data: what the server sent and the game's own CSV configuration.</summary>
		public static MasterData Master { get; } = new MasterData();

		public partial class MasterData
		{
			List<ClassCharacterMasterData> m_ClassCharacterList;
			SleeveMgr m_SleeveMgr;

			/// <summary>The class characters (leaders and their skins), shipped under Resources/Csv and read on first use.</summary>
			public List<ClassCharacterMasterData> ClassCharacterList {
				get { return m_ClassCharacterList ?? (m_ClassCharacterList = LoadCommonList<ClassCharacterMasterData>("Csv/class_character")); }
			}
			public EmblemMgr EmblemMgr { get; } = new EmblemMgr();
			public DegreeMgr DegreeMgr { get; } = new DegreeMgr();
			/// <summary>The sleeves, shipped under Resources/Csv and read on first use.</summary>
			public SleeveMgr SleeveMgr {
				get { return m_SleeveMgr ?? (m_SleeveMgr = new SleeveMgr()); }
			}
		}
	}
}
