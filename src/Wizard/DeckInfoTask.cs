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

		/// <summary>The decks the server sent.</summary>
		public DeckGroupListData DeckGroupListData { get; private set; }

		/// <summary>Asks for the decks of format; All for every format.</summary>
		public void SetParameter(Format format)
		{
			Params = new DeckInfoParam { deck_format = (int)format };
		}

		/// <summary>Reads data.deck_groups; the list becomes the current deck list.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			DeckGroupListData = new DeckGroupListData(ResponseData["data"]["deck_groups"]);
			GameMgr.GetIns().GetDataMgr().CurrentDeckListParamData = DeckGroupListData;
			return result;
		}

		public class DeckInfoParam : BaseParam
		{
			public int deck_format;
		}
	}
}
