using Cute;

namespace Wizard
{
	/// <summary>Asks for the glow sleeves whose art is in the asset bundles, before the sleeve picker opens.</summary>
	public class NtGlowSleeveListTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.GlowSleeveList]; }
		}
	}
}
