using Cute;

namespace Wizard
{
	/// <summary>Gets the decks the server offers for a WindFall colosseum, read as the HOF list is.</summary>
	public class ColosseumWindFallDeckInfoTask : ColosseumHOFDeckInfoTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ColosseumWindFallDeckInfo]; }
		}
	}
}
