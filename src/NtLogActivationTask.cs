/// <summary>Logs the application's first launch.</summary>
public class NtLogActivationTask : NtLogTask
{
	public NtLogActivationTask() : base(ApiType.Type.NtLogActivation)
	{
	}
}
