using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>The player's crystal count as a reply of the server gives it.</summary>
	public class UserCrystalCount
	{
		public void SetUserCrystalCount(JsonData count)
		{
			PlayerStaticData.UserCrystalCount = count.ToInt();
		}
	}
}
