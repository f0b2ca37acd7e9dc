namespace Cute
{
	/// <summary>Graphics quality settings; the boot only waits for it to exist.</summary>
	public class QualityManager
	{
		/// <summary>True when battles are drawn in low quality: fewer models are kept loaded.</summary>
		public bool IsLowBattleQuality()
		{
			return false;
		}

		/// <summary>True once the settings chosen after the first battle are applied.</summary>
		public bool IsFirstSettingDone { get; private set; }

		public void SetFirstSetting()
		{
			IsFirstSettingDone = true;
		}
	}
}
