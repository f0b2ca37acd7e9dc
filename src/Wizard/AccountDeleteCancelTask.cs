using Cute;

namespace Wizard
{
	/// <summary>Calls off the account deletion the player reserved.</summary>
	public class AccountDeleteCancelTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.AccountDeleteCancel]; }
		}
	}
}
