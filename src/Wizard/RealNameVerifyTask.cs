using Cute;

namespace Wizard
{
	/// <summary>Tells the server that the SDK verified the player's real name, or sends the name to verify.</summary>
	public class RealNameVerifyTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + "user/real_name_verify"; }
		}

		public void SetParameter(string realName, string idNumber)
		{
			Params = new RealNameVerifyParam { real_name = realName, id_number = idNumber };
		}

		public class RealNameVerifyParam : BaseParam
		{
			public string real_name;
			public string id_number;
		}
	}
}
