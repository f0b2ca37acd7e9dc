using Cute;

namespace Wizard
{
	/// <summary>Asks for the colosseum's details before its detail dialog opens.</summary>
	public class ColosseumDetailTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ColosseumDetail]; }
		}
	}
}
