using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The home screen's data as MyPageTask last read it.</summary>
		public static MyPage MyPage { get; set; } = new MyPage { data = new MyPageDetail() };
	}
}
