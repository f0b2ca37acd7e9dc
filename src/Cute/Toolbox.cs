using System.Threading;

namespace Cute
{
	/// <summary>
	/// Registry of the boot's subsystems. Each one registers itself here once it exists, and
	/// callers poll these for null while the boot is still under way.
	/// </summary>
	public static class Toolbox
	{
		public static BootSystem BootSystem { get; set; }
		public static BootNetwork BootNetwork { get; set; }
		public static NetworkManager NetworkManager { get; set; }
		public static SavedataManager SavedataManager { get; set; }
		public static AssetManager AssetManager { get; set; }
		public static ResourcesManager ResourcesManager { get; set; }
		public static QualityManager QualityManager { get; set; }
		public static CuteSceneManager SceneManager { get; set; }
		public static ServerListManager ServerListManager { get; set; }
		public static DeviceManager DeviceManager { get; set; }
		public static TitleUI TitleUI { get; set; }

		/// <summary>Single-instance mutex held while the application runs.</summary>
		public static Mutex mute;
	}
}
