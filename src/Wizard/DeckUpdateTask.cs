using Cute;

namespace Wizard
{
	public class DeckUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckUpdate]; }
		}
	}
}
