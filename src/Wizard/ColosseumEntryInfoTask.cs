using Cute;

namespace Wizard
{
	/// <summary>Asks for the colosseum's entry fee information again, as after a crystal purchase.</summary>
	public class ColosseumEntryInfoTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ColosseumEntryInfo]; }
		}
	}
}
