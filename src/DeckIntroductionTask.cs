using System.Collections.Generic;
using Cute;
using LitJson;
using Wizard;

/// <summary>Gets the decks introduced for a format (a series id of -1 for the newest).</summary>
public class DeckIntroductionTask : NetworkTask
{
	/// <summary>One introduced deck: who made it, what it is about and the card shown for it.</summary>
	public class IntroductionData
	{
		public DeckData Deck;
		public string PlayerName;
		public string Detail;
		public int TopCardId;
	}

	public List<IntroductionData> IntroductionDataList { get; private set; } = new List<IntroductionData>();

	public override string Url {
		get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckIntroduction]; }
	}

	public void SetParameter(int seriesId, Format format)
	{
		Params = new DeckIntroductionParam { series_id = seriesId, deck_format = (int)format };
	}

	/// <summary>Reads data.introduce_decks: [{deck: {...}, player_name, detail, top_card_id}, ...].</summary>
	protected override int Parse()
	{
		int result = base.Parse();
		if (result != (int)Manager.Result.OK) {
			return result;
		}
		IntroductionDataList = new List<IntroductionData>();
		JsonData decks = ResponseData["data"]["introduce_decks"];
		for (int i = 0; i < decks.Count; i++) {
			JsonData deck = decks[i];
			IntroductionDataList.Add(new IntroductionData {
				Deck = new DeckData(deck["deck"], (Format)deck["deck_format"].ToInt(), DeckAttributeType.Invalid),
				PlayerName = deck["player_name"].ToString(),
				Detail = deck["detail"].ToString(),
				TopCardId = deck["top_card_id"].ToInt(),
			});
		}
		return result;
	}

	public class DeckIntroductionParam : BaseParam
	{
		public int series_id;
		public int deck_format;
	}
}
