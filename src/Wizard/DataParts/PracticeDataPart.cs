namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The practice battle's master shipped under Resources/Csv, read on its first use.</summary>
		public partial class MasterData
		{
			PracticeAISettingDataSet m_PracticeAISettingList;

			/// <summary>The practice battles' enemy AI settings by class and difficulty.</summary>
			public PracticeAISettingDataSet PracticeAISettingList {
				get {
					if (m_PracticeAISettingList == null) {
						m_PracticeAISettingList = new PracticeAISettingDataSet();
						LoadCommonList<PracticeAISettingData>("Csv/practice_ai_setting").ForEach(m_PracticeAISettingList.AddData);
					}
					return m_PracticeAISettingList;
				}
			}
		}
	}
}
