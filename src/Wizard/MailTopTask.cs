using Cute;

namespace Wizard
{
	/// <summary>Gets the gift list; the tutorial has its own list.</summary>
	public class MailTopTask : NetworkTask
	{
		private ApiType.Type apiType = ApiType.Type.MailTop;

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[apiType]; }
		}

		public void SetParameter(bool isTutorial)
		{
			apiType = isTutorial ? ApiType.Type.MailTopTutorial : ApiType.Type.MailTop;
		}
	}
}
