/*
 * Sends a new player name to the application server: SetParameter puts the name into Params, and
 * Url joins the server address with the name-update path.
 */
using Cute;

namespace Wizard
{
	/// <summary>Sets the player's name on the server.</summary>
	public class NameUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.NameUpdate]; }
		}

		public void SetParameter(string name)
		{
			Params = new NameUpdateParam { name = name };
		}

		public class NameUpdateParam : BaseParam
		{
			public string name;
		}
	}
}
