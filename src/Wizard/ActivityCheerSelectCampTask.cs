using Cute;

namespace Wizard
{
	/// <summary>Sends the camp the player chose in the cheer event.</summary>
	public class ActivityCheerSelectCampTask : BaseTask
	{
		public ActivityCheerSelectCampTask()
		{
			type = ApiType.Type.ActivityCheerSelectCamp;
		}

		public void SetParameter(int camp)
		{
			Params = new ActivityCheerSelectCampParam { camp = camp };
		}

		public class ActivityCheerSelectCampParam : BaseParam
		{
			public int camp;
		}
	}
}
