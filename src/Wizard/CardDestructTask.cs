/*
 * Targets the card destruct API: server base URL plus its path.
 */
using Cute;

namespace Wizard
{
	public class CardDestructTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CardDestruct]; }
		}
	}
}
