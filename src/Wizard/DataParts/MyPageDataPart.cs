using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The home screen's data as MyPageTask last read it.</summary>
		public static MyPage MyPage { get; set; } = new MyPage { data = new MyPageDetail() };

		/// <summary>The modes the server has in maintenance.</summary>
		public static List<NetworkDefine.MAINTENANCE_TYPE> MaintenanceCodeList { get; } = new List<NetworkDefine.MAINTENANCE_TYPE>();
	}
}
