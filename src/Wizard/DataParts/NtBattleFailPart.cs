using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The result of the last ranked match finish; null until one is received.</summary>
		public static RankMatchFinishResponse RankMatchFinish { get; set; }

		/// <summary>The post-defeat hints and where they jump to, read from Resources/Csv on first use.</summary>
		public partial class MasterData
		{
			Dictionary<int, NtBattleFailConditionMaster> m_NtBattleFailConditionDic;
			Dictionary<int, NtBattleFailJumpItemMaster> m_NtBattleFailJumpItemDic;

			public Dictionary<int, NtBattleFailConditionMaster> NtBattleFailConditionDic {
				get {
					if (m_NtBattleFailConditionDic == null) {
						m_NtBattleFailConditionDic = new Dictionary<int, NtBattleFailConditionMaster>();
						ZenvalorLoadCsvData.GetInst().StartToLoadDict<NtBattleFailConditionMaster>("Csv/battle_fail_condition", m_NtBattleFailConditionDic, "id");
					}
					return m_NtBattleFailConditionDic;
				}
			}

			public Dictionary<int, NtBattleFailJumpItemMaster> NtBattleFailJumpItemDic {
				get {
					if (m_NtBattleFailJumpItemDic == null) {
						m_NtBattleFailJumpItemDic = new Dictionary<int, NtBattleFailJumpItemMaster>();
						ZenvalorLoadCsvData.GetInst().StartToLoadDict<NtBattleFailJumpItemMaster>("Csv/battle_fail_jump_item", m_NtBattleFailJumpItemDic, "id");
					}
					return m_NtBattleFailJumpItemDic;
				}
			}
		}
	}
}
