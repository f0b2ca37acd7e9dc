namespace Wizard.Convention
{
	/// <summary>The offline convention (event hall) mode.</summary>
	public static class Offline
	{
		public static bool IsConventionMode;
	}
}
