/*
 * Targets the card create API: server base URL plus its path.
 */
using Cute;

namespace Wizard
{
	public class CardCreateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.CardCreate]; }
		}
	}
}
