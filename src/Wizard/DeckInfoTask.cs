using Cute;

namespace Wizard
{
	/// <summary>Gets the deck list; isConvention asks for the convention decks instead.</summary>
	public class DeckInfoTask : NetworkTask
	{
		private readonly ApiType.Type apiType;

		public DeckInfoTask(bool isConvention)
		{
			apiType = isConvention ? ApiType.Type.DeckInfoConvention : ApiType.Type.DeckInfo;
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[apiType]; }
		}
	}
}
