/*
 * Sends AI error text to Unity's error log.
 */
namespace Wizard
{
	public static class AIConsoleUtility
	{
		public static void LogError( string message )
		{
			UnityEngine.Debug.LogError( message );
		}
	}
}
