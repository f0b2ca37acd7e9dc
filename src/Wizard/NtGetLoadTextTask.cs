using Cute;

namespace Wizard
{
	/// <summary>Gets the terms text; the title's download dialogs send it to check the connection before going on.</summary>
	public class NtGetLoadTextTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.NtGetLoadText]; }
		}
	}
}
