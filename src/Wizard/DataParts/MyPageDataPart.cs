using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The home screen's data as MyPageTask last read it.</summary>
		public static MyPage MyPage { get; set; } = new MyPage { data = new MyPageDetail() };

		/// <summary>True while the solo play guide points at the story card.</summary>
		public static bool IsDisplayStoryFirstTips { get; set; }
	}
}
