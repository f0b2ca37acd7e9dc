using Cute;

/// <summary>Logs how many seconds the way into the main scene took.</summary>
public class NtLogEnterMainSceneTask : NtLogTask
{
	public NtLogEnterMainSceneTask(int time) : base(ApiType.Type.NtLogEnterMainScene)
	{
		Params = new EnterMainSceneParam { time = time };
	}

	public class EnterMainSceneParam : BaseParam
	{
		public int time;
	}
}
