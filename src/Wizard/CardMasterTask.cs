using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>カードマスターの取得: the server's cards, put into the card master and kept on the device.</summary>
	public class CardMasterTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.GetCardMaster]; }
		}

		/// <summary>Reads data.card_list, one object a card.</summary>
		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				JsonData cards = ResponseData["data"]["card_list"];
				CardMaster.GetInstance().SetCards(cards);
				CardMaster.SaveCards(cards);
			}
			return result;
		}
	}
}
