using System.Collections.Generic;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The friend recruit activity as the server last sent it.</summary>
		public static global::NtFriendRecruitActivityInfo NtFriendRecruitActivityInfo { get; set; } = new global::NtFriendRecruitActivityInfo();

		public partial class MasterData
		{
			/// <summary>The items of the master data.</summary>
			public List<Item> ItemList = new List<Item>();
		}
	}
}
