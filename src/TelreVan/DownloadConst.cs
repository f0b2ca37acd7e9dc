/*
 * Download-update stages, numbered 0 (None) through 5 (Finishing).
 */
namespace TelreVan {
	public class DownloadConst {

		public enum TelreVanStat {
			None = 0,
			CheckingUpdate,
			DownloadingZip,
			Downloading,
			Unziping,
			Finishing,
		}
	}
}
