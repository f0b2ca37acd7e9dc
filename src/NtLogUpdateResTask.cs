using Cute;

/// <summary>
/// Logs the resource update: result 0 at the start, 1 on success and -1 on failure, with the time
/// in seconds since 1970 and the duration in seconds.
/// </summary>
public class NtLogUpdateResTask : NtLogTask
{
	public NtLogUpdateResTask(int result, long time, int duration) : base(ApiType.Type.NtLogUpdatRes)
	{
		Params = new UpdateResParam {
			result = result,
			time = time,
			duration = duration,
		};
	}

	public class UpdateResParam : BaseParam
	{
		public int result;
		public long time;
		public int duration;
	}
}
