using Cute;

namespace Wizard
{
	/// <summary>Gets the room invites the player received.</summary>
	public class InviteGetListTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.InviteGetList]; }
		}

		public void SetParameter()
		{
		}
	}
}
