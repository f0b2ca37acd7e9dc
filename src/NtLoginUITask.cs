/// <summary>Logs that the login screen was shown.</summary>
public class NtLoginUITask : NtLogTask
{
	public NtLoginUITask() : base(ApiType.Type.NtLogLoginUI)
	{
	}
}
