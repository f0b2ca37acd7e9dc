/*
 * Sends a class id with the leader skin id to set for it; this class has no Parse override, so it
 * reads nothing from the reply.
 */
using Cute;

namespace Wizard
{
	/// <summary>Sets the leader skin a class uses.</summary>
	public class LeaderSkinUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.LeaderSkinUpdate]; }
		}

		public void SetParameter(int classId, int skinId)
		{
			Params = new LeaderSkinUpdateParam { class_id = classId, leader_skin_id = skinId };
		}

		public class LeaderSkinUpdateParam : BaseParam
		{
			public int class_id;
			public int leader_skin_id;
		}
	}
}
