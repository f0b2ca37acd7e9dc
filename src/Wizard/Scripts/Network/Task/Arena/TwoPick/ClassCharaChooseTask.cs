/*
 * Sends the class chosen for a two-pick arena run. SetParameter wraps the class id in the
 * parameters posted to the class-choose endpoint.
 */
using Cute;

namespace Wizard.Scripts.Network.Task.Arena.TwoPick
{
	public class ClassCharaChooseTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ArenaTwoPickClassCharaChoose]; }
		}

		public void SetParameter(int class_id)
		{
			Params = new ChooseParam { class_id = class_id };
		}

		public class ChooseParam : BaseParam
		{
			public int class_id;
		}
	}
}
