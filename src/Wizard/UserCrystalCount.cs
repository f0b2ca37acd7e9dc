using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>The player's crystal count as a reply of the server gives it.</summary>
	public class UserCrystalCount
	{
		/// <summary>True while the crystal shop has something new: its appeal shows a "new" mark.</summary>
		public bool NeedNewIcon { get; set; }

		public void SetUserCrystalCount(JsonData count)
		{
			PlayerStaticData.UserCrystalCount = count.ToInt();
		}
	}
}
