/*
 * Sends the card chosen during a two-pick arena draft. SetParameter wraps the card's id in the
 * parameters posted to the card-choose endpoint.
 */
using Cute;

namespace Wizard.Scripts.Network.Task.Arena.TwoPick
{
	public class CardChooseTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ArenaTwoPickCardChoose]; }
		}

		public void SetParameter(int selected_id)
		{
			Params = new ChooseParam { selected_id = selected_id };
		}

		public class ChooseParam : BaseParam
		{
			public int selected_id;
		}
	}
}
