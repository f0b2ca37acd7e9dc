using Cute;

namespace Wizard
{
	/// <summary>Sends the player's choice of premium (foil) prints for copied decks.</summary>
	public class ConfigUpdateFoilPreferredTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ConfigUpdateFoilPreferred]; }
		}

		public void SetParameter(bool isFoilPreferred)
		{
			Params = new ConfigUpdateFoilPreferredParam { is_foil_preferred = isFoilPreferred ? 1 : 0 };
		}

		public class ConfigUpdateFoilPreferredParam : BaseParam
		{
			public int is_foil_preferred;
		}
	}
}
