/*
 * Sends the colosseum entry request to the ColosseumEntry API, carrying how the entry is paid.
 */
using Cute;

namespace Wizard
{
	/// <summary>Enters the colosseum, paid as pay_type.</summary>
	public class ColosseumEntryTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ColosseumEntry]; }
		}

		public void SetParameter(ArenaData.eARENA_PAY payType)
		{
			// The pay type is sent as its enum's integer value.
			Params = new PayParam { pay_type = (int)payType };
		}

		public class PayParam : BaseParam
		{
			public int pay_type;
		}
	}
}
